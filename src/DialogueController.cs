/*
 * Runs the player's conversation mode. SetPlayerConversation enters or leaves it: the player is
 * hidden, loses control and is switched to unarmed, and rendering moves to a custom camera. On
 * each update, CheckDisplayConditions ends the conversation if the partner has died or their
 * conversation has finished, and otherwise feeds the dialogue window and input and places the
 * camera in front of the partner. HandleFoV then steps a zoom in or back out over several updates,
 * and Crosshair draws a centre dot while no conversation is open. _inConversation,
 * _conversationPerson and _activeFoVTransition are the state these steps share.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System.Drawing;

namespace Zalnovel
{
    public class DialogueController : QuickUpdater
    {
        private Camera customCam;
        private Camera oldCam;
        private bool _inConversation;
        private FOPersonBase _conversationPerson;
        private bool _conversationInitialized;
        private bool _activeFoVTransition;
        private float _oldHeading;
        private int entranceTimer;
        private bool goodToGo;
        private Ped toon = Game.Player.Character;
        private Player player = Game.Player;
        private WeaponCollection weaps = Game.Player.Character.Weapons;
        /// <summary>
        /// tempWeap holds the weapon the player had before a conversation, so that it can be
        /// selected again when the conversation ends.
        /// </summary>
        private Weapon tempWeap = Game.Player.Character.Weapons[WeaponHash.Unarmed];
        private Weapon unarmed = Game.Player.Character.Weapons[WeaponHash.Unarmed];
        private GUIDialogueWindow _dialogueBar = new GUIDialogueWindow();
        private Color userColor = Color.FromArgb(SettingsManager.CrosshairA, SettingsManager.CrosshairR,
            SettingsManager.CrosshairG, SettingsManager.CrosshairB);

        /// <summary>
        /// The custom camera starts from the gameplay camera's position, rotation and field of
        /// view, and its field of view is then set to 50, the value FoVRestore returns to.
        /// </summary>
        public DialogueController()
        {
            oldCam = World.RenderingCamera;
            customCam = World.CreateCamera(GameplayCamera.Position, GameplayCamera.Rotation, GameplayCamera.FieldOfView);
            Game.Nightvision = false;
            customCam.FieldOfView = 50f;
        }

        public bool InConversation
        {
            get
            {
                return _inConversation;
            }
        }

        public FOPersonBase ConversationPerson
        {
            get
            {
                return _conversationPerson;
            }
        }

        /// <summary>
        /// true activates the custom camera if it still exists and renders through it; false sets
        /// the rendering camera to null, which hands the view back to the gameplay camera.
        /// </summary>
        private void SetCamState(bool state)
        {
            if (state)
            {
                if (customCam.Exists())
                    customCam.IsActive = true;
                World.RenderingCamera = customCam;
                return;
            }
            World.RenderingCamera = null;
        }

        /// <summary>
        /// person is only read when state is true; the leave path accepts null, which is what
        /// CheckDisplayConditions and ConversationUpdate pass.
        /// </summary>
        public void SetPlayerConversation(FOPersonBase person, bool state)
        {
            _inConversation = state;
            _activeFoVTransition = true;
            if (state)
            {
                _dialogueBar.UpdateScreenResolution(false);
                _oldHeading = GameplayCamera.RelativeHeading;
                Game.Player.Character.Alpha = 0;
                Game.Player.CanControlCharacter = false;
                person.PedPlus.TurnToPlayer();
                _conversationPerson = person;
                // The person's conversation is started only if it is not already running, so
                // entering twice does not restart it.
                if (!_conversationPerson.Convo.InConversation)
                    _conversationPerson.Convo.StartConversation();
                tempWeap = Game.Player.Character.Weapons.Current;
                Game.Player.Character.Weapons.Select(unarmed);
                _conversationInitialized = true;
            }
            else
            {
                customCam.StopPointing();
                GameplayCamera.RelativeHeading = _oldHeading;
                Game.Player.Character.ResetAlpha();
                Game.Player.CanControlCharacter = true;
                if (_conversationPerson != null && !_conversationPerson.Convo.IsAbortingConvo)
                    _conversationPerson.Convo.EndConversation();
                _conversationPerson = null;
                Game.Player.Character.Weapons.Select(tempWeap);
                // Resetting goodToGo and entranceTimer makes the next conversation wait through
                // its entrance delay again.
                goodToGo = false;
                entranceTimer = 0;
            }
            SetCamState(state);
        }

        protected override void Update(int tick)
        {
            CheckDisplayConditions();
            HandleFoV();
            Crosshair();
        }

        private void CheckDisplayConditions()
        {
            // A dead partner ends the conversation before ConversationUpdate runs, so no dialogue
            // is drawn for a dead ped.
            if (_conversationPerson != null && _inConversation && _conversationPerson.Ped.IsDead)
                SetPlayerConversation(null, false);
            if (_inConversation && _conversationPerson != null)
                ConversationUpdate();
        }

        /// <summary>
        /// While a transition is active, one FoV step runs per update: inward while conversing and
        /// outward otherwise, until a limit is reached and the flag is cleared.
        /// </summary>
        private void HandleFoV()
        {
            if (_activeFoVTransition)
            {
                if (!_inConversation)
                {
                    FoVRestore();
                    return;
                }
                FoVZoom();
            }
        }

        private void Crosshair()
        {
            // The dot is drawn only when no conversation is open, the player has control, is alive
            // and is not aiming, and the setting is on; it starts one pixel up and left of the
            // centre so that the 2x2 square covers the centre.
            if (!InConversation && Game.Player.CanControlCharacter && Game.Player.IsAlive &&
                !Game.Player.IsAiming && SettingsManager.ShowFosaCrosshair)
            {
                UIRectangle dot;
                if (SettingsManager.UseCustomCrosshairColor)
                    dot = new UIRectangle(new Point(UI.WIDTH / 2 - 1, UI.HEIGHT / 2 - 1), new Size(2, 2), userColor);
                else
                    dot = new UIRectangle(new Point(UI.WIDTH / 2 - 1, UI.HEIGHT / 2 - 1), new Size(2, 2),
                        Color.FromArgb(135, 255, 255, 255));
                dot.Draw();
            }
        }

        private void ConversationUpdate()
        {
            if (_conversationPerson != null && _conversationInitialized)
            {
                _dialogueBar.SetPrompt(_conversationPerson.Convo.Card);
                OnGUI();
                ConvoCamera();
                if (!_conversationPerson.Convo.InConversation && InConversation)
                    SetPlayerConversation(null, false);
            }
        }

        private void OnGUI()
        {
            // entranceTimer counts updates until it exceeds 10, after which goodToGo is true; only
            // the controller confirm path below checks it.
            if (!goodToGo)
                entranceTimer++;
            if (entranceTimer > 10)
                goodToGo = true;
            if (_dialogueBar.HasActiveSelection)
            {
                if (Core.InputSource == InputSource.KeyboardMouse)
                {
                    // With keyboard and mouse, releasing Attack sends the highlighted choice to
                    // the person's conversation.
                    if (Game.IsControlJustReleased(0, GTA.Control.Attack))
                        _conversationPerson.Convo.Dialogue(_dialogueBar.GetActiveSelection());
                }
                else if (InConversation && Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, 18) && goodToGo)
                {
                    _conversationPerson.Convo.Dialogue(_dialogueBar.GetActiveSelection());
                    _dialogueBar.ResetControllerSelection();
                }
            }
            _dialogueBar.Update(_conversationPerson.Flavor, 100);
            // The cursor is requested for the current frame only, so it is asked for on every
            // update while keyboard and mouse are in use.
            if (Core.InputSource == InputSource.KeyboardMouse)
                Function.Call(Hash._SHOW_CURSOR_THIS_FRAME);
        }

        private void ConvoCamera()
        {
            customCam.FarDepthOfField = 0.3f;
            customCam.NearDepthOfField = 0.3f;
            customCam.DepthOfFieldStrength = 0.3f;
            // The camera sits in front of the ped in the ped's own frame, 6.5 units away for
            // humans and 15 for others and 0.1 up, and it points at a bone with a slight downward
            // offset.
            if (_conversationPerson.Ped.IsHuman)
                customCam.Position = _conversationPerson.Ped.GetOffsetInWorldCoords(new Vector3(0f, 6.5f, 0.1f));
            else
                customCam.Position = _conversationPerson.Ped.GetOffsetInWorldCoords(new Vector3(0f, 15f, 0.1f));
            customCam.PointAt(_conversationPerson.Ped, 65068, new Vector3(0f, 0f, -0.02f));
        }

        /// <summary>
        /// Narrows by 5 per update: from 50 it reaches 5 after nine updates, and the tenth sets 5
        /// and ends the transition.
        /// </summary>
        private void FoVZoom()
        {
            if (customCam.FieldOfView > 5f)
            {
                customCam.FieldOfView = customCam.FieldOfView - 5f;
                return;
            }
            customCam.FieldOfView = 5f;
            _activeFoVTransition = false;
        }

        /// <summary>
        /// Widens by 3 per update: from 5 it reaches 50 after fifteen updates, and the next update
        /// ends the transition.
        /// </summary>
        private void FoVRestore()
        {
            if (customCam.FieldOfView < 50f)
            {
                customCam.FieldOfView = customCam.FieldOfView + 3f;
                return;
            }
            customCam.FieldOfView = 50f;
            _activeFoVTransition = false;
        }
    }
}
