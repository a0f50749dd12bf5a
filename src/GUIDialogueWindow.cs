/*
 * Builds and draws a dialogue box with a prompt line, up to four response labels, a name tag and a
 * cancel hint, all held in one UIContainer that Update redraws each call. SetPrompt loads a
 * DialogueCard and sets indexLimit from which responses are empty. Update highlights one response,
 * either by hit testing the Windows cursor against absolutePoints or by stepping controllerIndex
 * with controller input. It records the highlighted response in selected, which GetActiveSelection
 * reads. absolutePoints are computed from the primary screen size and refreshed only when
 * UpdateScreenResolution is called.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class GUIDialogueWindow
    {
        /// <summary>
        /// The setter is empty, so assignments to Container are ignored; lines like
        /// Container.Position change the object held in _container.
        /// </summary>
        public UIContainer Container
        {
            get { return _container; }
            set { }
        }

        /// <summary>
        /// Can be used to wrap the character name with a colored box.  Useful for question reminders
        /// </summary>
        public UIText characterName = new UIText("", new Point(-10, -20), 0.7f, Core.PrimaryColor);

        /// <summary>
        /// Replaced in the constructor and re-sized in every Update to fit the character name.
        /// </summary>
        public UIRectangle characterBck = new UIRectangle(Point.Empty, new Size(30, 100));

        private UIText dialogue;

        /// <summary>
        /// Starts as a card built from null until SetPrompt supplies a real one; Choose reads its
        /// Responses.
        /// </summary>
        private DialogueCard currentCard;

        protected FlavorComponent _flavoring;

        protected UIContainer _container;

        protected UIRectangle _rect;

        /// <summary>
        /// Index i here lines up with selected[i] and absolutePoints[i].
        /// </summary>
        public UIText[] choices = new UIText[4];

        protected Point _radialPoint = new Point(UI.WIDTH / 2 - UI.WIDTH / 10, UI.HEIGHT / 2 - UI.HEIGHT / 10 + 200);

        protected SpawnPool sp = Core.Sp;

        /// <summary>
        /// Cancel hint shown when the input source is a controller.
        /// </summary>
        private string cancelController = "Cancel ~r~(B)~s~";

        /// <summary>
        /// Overwritten by BuildKeyboardString with the label for the configured cancel key.
        /// </summary>
        private string keyboardMouse = "Cancel [Z]";



        protected UIText _dynamicGuiText = new UIText("", new Point(75, 55), 0.3f, Core.PrimaryColor, GTA.Font.ChaletLondon, true);

        /// <summary>
        /// Private and called only from the constructor, so the hint reflects
        /// SettingsManager.MenuCancel as it was when the window was created.
        /// </summary>
        private string BuildKeyboardString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Cancel", StringColor.White, SettingsManager.MenuCancel));
            keyboardMouse = sb.ToString();
            return keyboardMouse;
        }

        /// <summary>
        /// One highlight flag per response, rewritten on every Update.
        /// </summary>
        public bool[] selected = new bool[4];

        /// <summary>
        /// The keyboard and mouse path clears this at the start of each Update and sets it when the
        /// cursor is over a label. The controller path sets it whenever a response is highlighted.
        /// </summary>
        private bool _activeSelection = false;

        public bool HasActiveSelection
        {
            get
            {
                return _activeSelection;
            }
        }

        private UIText cancel;

        /// <summary>
        /// Game resolution seen at the last UpdateScreenResolution call, compared against to detect
        /// a change.
        /// </summary>
        private Point currentScreenRes;

        private Point livePoint;

        /// <summary>
        /// Top-left corner of each response label in Windows screen pixels, the same space as
        /// Cursor.Position, used for mouse hit tests.
        /// </summary>
        private Point[] absolutePoints = new Point[4];

        /// <summary>
        /// Highest index the controller can highlight; SetPrompt lowers it when trailing responses
        /// are empty.
        /// </summary>
        private int indexLimit = 3;

        private int controllerIndex = 0;

        public GUIDialogueWindow()
        {
            BuildKeyboardString();
            this._container = new UIContainer(new Point(500, 240), new Size(200, 200), Color.White);
            this._rect = new UIRectangle(new Point(0, 0), new Size(200, 30), Color.FromArgb(25, 26, 188, 156));
            this._dynamicGuiText = new UIText("", new Point(75, 55), 0.3f, Color.White, GTA.Font.ChaletLondon, true);
            characterBck = new UIRectangle(characterName.Position, new Size(200, 200));
            this.currentCard = new DialogueCard(null);
            // The container, rectangle and prompt text are assigned a second time here. Only these
            // later objects are kept, and every item below is added to this second container.
            _container = new UIContainer(new Point(10, 10), new Size(200, 300), Color.White);
            _rect = new UIRectangle(new Point(0, 0), new Size(200, 45), Color.FromArgb(25, 26, 188, 156));
            _dynamicGuiText = new UIText("", new Point(20, 20), 0.45f, Core.PrimaryColor, GTA.Font.ChaletLondon, false);
            for (int i = 0; i < choices.Length; i++)
            {
                // Labels sit 20 pixels apart inside the container, at y 100, 120, 140 and 160.
                UIText newText = new UIText("", new Point(20, 100 + (20 * i)), 0.3f, Core.PrimaryColor);
                choices[i] = newText;
                _container.Items.Add(newText);
            }
            _container.Items.Add(_rect);
            _container.Items.Add(_dynamicGuiText);
            dialogue = new UIText("", new Point(_container.Size.Width / 2, 30), 0.4f, Core.PrimaryColor);
            Container.Position = new Point(UI.WIDTH / 4, UI.HEIGHT - 225);
            Container.Size = new Size(UI.WIDTH / 2, 200);
            // Uses the container size just set above, so the hint sits 100 pixels from the right
            // edge and 35 from the bottom.
            cancel = new UIText("Cancel [Z]", new Point(_container.Size.Width - 100, _container.Size.Height - 35), 0.3f, System.Drawing.Color.Gold);
            _container.Items.Add(cancel);
            _container.Items.Add(characterName);
            _container.Items.Add(characterBck);
            _container.Items.Add(dialogue);
            Container.Color = Color.FromArgb(100, 255, 255, 255);
            currentScreenRes = GetScreenResToPoint();
            // init forces absolutePoints to be filled even though the resolution has not changed
            // yet.
            UpdateScreenResolution(true);
        }

        /// <summary>
        /// Update never calls this, so a caller must invoke it for mouse hit boxes to follow a
        /// resolution change. Points are recomputed only on a change or when init is true.
        /// </summary>
        public void UpdateScreenResolution(bool init)
        {
            var NewScreenRes = GetScreenResToPoint();

            if (NewScreenRes != currentScreenRes || init)
            {
                for (int i = 0; i < choices.Length; i++)
                {
                    absolutePoints[i] = GetChoiceScreenPoint(i);
                }
            }

            currentScreenRes = NewScreenRes;
        }

        private Point GetChoiceScreenPoint(int i)
        {
            // Every label uses choices[0].Position.X. For a 1920 by 1080 primary screen this gives
            // x 480 + 20 = 500 and y 900 + 30i, so 900, 930, 960 and 990 for i 0 to 3.
            return new Point(Screen.PrimaryScreen.Bounds.Size.Width / 4 + choices[0].Position.X, Screen.PrimaryScreen.Bounds.Size.Height / 6 * 5 + i * Screen.PrimaryScreen.Bounds.Size.Height / 36);
        }

        /// <summary>
        /// Cycles choiceIndex over the range -1 to Responses.Length - 1. Going up past the last
        /// response wraps back to -1, and going down below -1 wraps to the last response.
        /// </summary>
        public void Choose(bool up)
        {
            if (up) choiceIndex++; else choiceIndex--;
            if (choiceIndex > currentCard.Responses.Length - 1)
            {
                choiceIndex = -1;
                return;
            }
            else if (choiceIndex < -1)
            {
                choiceIndex = currentCard.Responses.Length - 1;
            }
        }

        private int choiceIndex = -1;

        /// <summary>
        /// A hit needs the point to lie strictly inside a box from label that is 100 pixels narrower
        /// than the container and 17 pixels tall.
        /// </summary>
        private bool IsClickInBoundsOfLabel(Point point, Point label)
        {
            if (point.X > label.X && point.Y > label.Y)
            {
                // For example, with the label at (500, 900) and a container width W, a hit needs x
                // from 501 to 500 + W - 101 and y from 901 to 916.
                if (point.X < label.X + _container.Size.Width - 100 && point.Y < label.Y + 17)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the lowest highlighted index, or -10 when nothing is highlighted, so callers
        /// must test for -10 rather than -1.
        /// </summary>
        public int GetActiveSelection()
        {
            for (int i = 0; i < selected.Length; i++)
            {
                if (selected[i])
                {
                    return i;
                }
            }
            return -10;
        }

        private Vector2 GetScreenResToVector()
        {
            OutputArgument outputX = new OutputArgument();
            OutputArgument outputY = new OutputArgument();
            Function.Call(Hash.GET_ACTIVE_SCREEN_RESOLUTION, outputX, outputY);
            int ScreenX = outputX.GetResult<int>();
            int ScreenY = outputY.GetResult<int>();
            return new Vector2(ScreenX, ScreenY);
        }

        private Point GetScreenResToPoint()
        {
            // Reads the game's active resolution through a native; this value only detects
            // changes, while the label points come from the Windows primary screen bounds.
            OutputArgument outputX = new OutputArgument();
            OutputArgument outputY = new OutputArgument();
            Function.Call(Hash.GET_ACTIVE_SCREEN_RESOLUTION, outputX, outputY);
            int ScreenX = outputX.GetResult<int>();
            int ScreenY = outputY.GetResult<int>();
            return new Point(ScreenX, ScreenY);
        }

        /// <summary>
        /// Puts the controller highlight back on the first response.
        /// </summary>
        public void ResetControllerSelection()
        {
            controllerIndex = 0;
        }

        public void Update(FlavorComponent flavoring, int transparency)
        {
            _flavoring = flavoring;
            // This transparency-based container colour is replaced by the fixed translucent black
            // set near the end of Update before drawing.
            Container.Color = Shortcuts.GetColor(transparency, flavoring.GUIColor);
            _rect.Color = Shortcuts.GetColor(0, flavoring.GUIColor);

            if (Core.InputSource == InputSource.Controller)
            {
                cancel.Caption = cancelController;
            }
            else
            {
                cancel.Caption = keyboardMouse;
            }

            characterName.Caption = _flavoring.Name;
            characterName.Position = new Point(0, -35);
            characterBck.Position = characterName.Position;
            // The name box is 17 pixels wide per character, so a six-character name gives a 102 by
            // 35 box; the text is then moved 9 pixels right inside it.
            characterBck.Size = new Size(characterName.Caption.Length * 17, 35);
            characterName.Position = new Point(characterName.Position.X + 9, characterName.Position.Y);

            if (Core.InputSource == InputSource.KeyboardMouse)
            {
                // Cursor.Position is in Windows screen pixels, which matches how absolutePoints
                // are computed.
                livePoint = new Point(Cursor.Position.X, Cursor.Position.Y);

                choices[0].Centered = false;
                _activeSelection = false;


                for (int i = 0; i < absolutePoints.Length; i++)
                {
                    if (IsClickInBoundsOfLabel(livePoint, absolutePoints[i]))
                    {
                        choices[i].Color = Color.White;
                        _activeSelection = true;
                        selected[i] = true;
                    }
                    else
                    {
                        choices[i].Color = Core.PrimaryColor;
                        selected[i] = false;
                    }
                }
            }
            else
            {
                int nextIndex = controllerIndex;
                // Control 27 steps the highlight to a lower index and control 19 to a higher one;
                // if both are released in the same frame they cancel out.
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 27))
                {
                    nextIndex--;
                }
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 19))
                {
                    nextIndex++;
                }

                // Wraps at both ends. With indexLimit 2, stepping up from 2 gives 3, which wraps
                // to 0; stepping down from 0 gives -1, which wraps to 2.
                if (nextIndex > indexLimit)
                {
                    controllerIndex = 0;
                }
                else
                    if (nextIndex < 0)
                    controllerIndex = indexLimit;
                else
                    controllerIndex = nextIndex;


                // controllerIndex never exceeds indexLimit, so exactly one label is highlighted
                // and labels past the limit are never chosen.
                for (int i = 0; i < absolutePoints.Length; i++)
                {
                    if (controllerIndex == i)
                    {
                        choices[i].Color = Color.White;
                        _activeSelection = true;
                        selected[i] = true;
                    }
                    else
                    {
                        choices[i].Color = Core.PrimaryColor;
                        selected[i] = false;
                    }
                }
            }

            _rect.Color = Shortcuts.GetColor(0, flavoring.GUIColor);
            _container.Color = Color.FromArgb(190, 0, 0, 0);
            characterBck.Color = _container.Color;
            characterName.Color = Shortcuts.GetColor(190, flavoring.GUIColor);
            // Position and size are reapplied every frame; the height here is 190 instead of the
            // constructor's 200.
            Container.Position = new Point(UI.WIDTH / 4, UI.HEIGHT - 225);
            Container.Size = new Size(UI.WIDTH / 2, 190);
            Container.Draw();
        }

        /// <summary>
        /// Responses must hold at least four entries, since indexes 0 to 3 are read directly. The
        /// later checks override the earlier ones. For example, "Yes", "No", "", "" yields 2 and
        /// then 1, and indexLimit stays at 1. If controllerIndex is above the new limit, the next
        /// controller Update wraps it to 0.
        /// </summary>
        public void SetPrompt(DialogueCard newPrompt)
        {
            currentCard = newPrompt;
            _dynamicGuiText.Caption = newPrompt.Dialogue;
            choices[0].Caption = newPrompt.Responses[0];
            choices[1].Caption = newPrompt.Responses[1];
            choices[2].Caption = newPrompt.Responses[2];
            choices[3].Caption = newPrompt.Responses[3];
            indexLimit = 3;
            if (choices[3].Caption == "")
            {
                indexLimit = 2;
            }
            if (choices[2].Caption == "")
            {
                indexLimit = 1;
            }
            if (choices[1].Caption == "")
            {
                indexLimit = 0;
            }
        }

    }



}
