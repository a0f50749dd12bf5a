/*
 * Draws the on-screen VATS help while Active is true: a stats panel with target info and a smaller
 * panel with key prompts or the speed readout. The constructor builds the keyboard prompt strings
 * once from SettingsManager and records the targeting-mode positions. Each Update then picks a
 * targeting or firing layout from Core.VATS.Firing, moving and resizing the panels and rewriting
 * their captions. The pedName and dist fields are shared with the display-string builders, so
 * Update must set them before calling those builders.
 */
using System.Drawing;
using GTA;
using System.Windows.Forms;
using System.Text;

namespace Zalnovel
{
    public class GUI_VatsHelp : QuickUpdater
    {
        /// <summary>
        /// Holds the key prompts or the speed readout. This is only the starting targeting
        /// position: Update moves and resizes the panel every tick, and the constructor saves this
        /// spot in containerTargeting.
        /// </summary>
        UIContainer container = new UIContainer(new Point(UI.WIDTH - 175, UI.HEIGHT - 135), new Size(120, 100),  Color.FromArgb(100, Color.Black));
        /// <summary>
        /// Holds statText and healthText. It is drawn near the start of every active Update.
        /// </summary>
        UIContainer stats = new UIContainer(new Point(535, UI.HEIGHT - 180), new Size(200, 100), Color.FromArgb(100, Color.Black));
        /// <summary>
        /// Update sets this scale to 0.4 before each draw of the stats panel.
        /// </summary>
        UIText statText = new UIText("tt", new Point(100, 0), 0.6f);
        UIText healthText = new UIText("hp100", new Point(5, 5), 0.8f);
        UIText timeText = new UIText("timetext", new Point(5, 5), 1, Color.Red);


        /// <summary>
        /// Update returns at once while this is false, so nothing is drawn.
        /// </summary>
        public bool Active;
        UIText text;
        UIText textTwo;
        /// <summary>
        /// Update overwrites this from Core.VATS.CurrentDisplayString on every active tick, so the
        /// padded placeholder only lasts until the first update.
        /// </summary>
        string pedName = "        ???";
        public GUI_VatsHelp()
        {
            // The key prompts are built once here, so SettingsManager bindings changed later are
            // not shown unless these builders run again.
            BuildKeys();
            BuildKeysTwo();
            // X is half the container width (120 / 2 = 60). Update turns on Centered, so the block
            // centers on the panel's middle.
            text = new UIText("", new Point(container.Size.Width / 2, 5), 0.3f);
            // Y of 34 places the second prompt block below the first.
            textTwo = new UIText("", new Point(container.Size.Width / 2, 34), 0.3f);
            container.Items.Add(text);
            container.Items.Add(textTwo);
            stats.Items.Add(statText);
            stats.Items.Add(healthText);
            // Position is taken from the stats panel size: 200 - 143 = 57 and 100 - 40 = 60,
            // giving (57, 60).
            healthText.Position = new Point(stats.Size.Width - 143, stats.Size.Height - 40);
            // Saves the targeting layout so Update can restore it after firing. The firing text
            // sits 10 px to the right of the targeting text.
            textTargeting = text.Position;
            textFiring = new Point(textTargeting.X + 10, textTargeting.Y);
            containerTargeting = container.Position;

        }
        /// <summary>
        /// Takes the ped from the sender when it is a Ped, and otherwise from the current VATS
        /// display target. It then looks up that ped's person record for a name.
        /// </summary>
        public void RefreshPedName(object sender, WorldEventArgs e)
        {
            Ped ped;
            if (sender is Ped)
            {
                ped = sender as Ped;
            }
            else
            {
                ped = Core.VATS.CurrentDisplayTarget;
            }
            // Resets first so a previous target's name does not remain when no person record is
            // found.
            pedName = "        ???";
            FOPersonBase s = Core.Sp.GetPersonFromPed(ped);
            if(s != null)
            {
                pedName = s.Flavor.Name;
            }
        }
        /// <summary>
        /// The constructor replaces this literal with the output of BuildKeys.
        /// </summary>
        string keyList = "[W]/[S] Scroll Limbs\n[A]/[D] Scroll Targets\n[LClick]Spend\n[RClick]Remove\n[E]Perform\n[B]Cancel";
        /// <summary>
        /// Builds the first prompt block: limbs, target and spend, one per line. The result is
        /// stored in keyList and also returned.
        /// </summary>
        string BuildKeys()
        {
            StringBuilder build = new StringBuilder();
            string spendLabel = "L-Click";
            // Keys.None marks the binding as unset, so the label falls back to the mouse text
            // "L-Click".
            if (SettingsManager.VatsPointAdd != Keys.None)
            {
                spendLabel = SettingsManager.VatsPointAdd.ToString();
            }


            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Limbs", StringColor.Yellow, SettingsManager.VatsUp, SettingsManager.VatsDown));
            build.Append("\n");
            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Target", StringColor.Yellow, SettingsManager.VatsLeft, SettingsManager.VatsRight));
            build.Append("\n");
            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Spend", StringColor.Yellow, spendLabel));
            keyList = build.ToString();
            return keyList;
        }
        string keyListTwo = "dasd";
        /// <summary>
        /// Builds the second prompt block (remove, perform, cancel) for textTwo, stores it in
        /// keyListTwo and returns it.
        /// </summary>
        string BuildKeysTwo()
        {
            StringBuilder build = new StringBuilder();
            string removeLabel = "R-Click";
            if (SettingsManager.VatsPointRemove != Keys.None)
            {
                removeLabel = SettingsManager.VatsPointRemove.ToString();
            }
            // The leading newline adds a blank first line inside textTwo.
            build.Append("\n");
            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Remove", StringColor.Yellow, removeLabel));
            build.Append("\n");
            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Perform", StringColor.Yellow, SettingsManager.VatsPerform));
            build.Append("\n");
            // The Cancel label shows the VatsInitiate binding.
            build.Append(KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Cancel", StringColor.Yellow, SettingsManager.VatsInitiate));
            keyListTwo = build.ToString();


            return keyListTwo;
        }

        /// <summary>
        /// The HP line is added only when healthBarShown is false and health is above zero, so
        /// dead or missing targets show no HP.
        /// </summary>
        string GetTargetingDisplayString(bool healthBarShown, int health)
        {
            // Example output: "Target: (2/5)\n  Name\nSpent points: 3/6\nDISTANCE: 12", plus an HP
            // line when the conditions below allow it.
            StringBuilder build = new StringBuilder();
            build.Append("Target: (");
            build.Append(Core.VATS.CurrentIndex.ToString());
            build.Append("/");
            build.Append(Core.TargetManager.NearbyPeds.Count.ToString());
            build.Append(")\n  ");
            build.Append(pedName);

            build.Append("\nSpent points: ");
            build.Append(Core.VATS.HowManySpots.ToString());
            build.Append("/");
            build.Append(Core.VATS.SpendingAmount.ToString());




            build.Append("\nDISTANCE: ");
            // dist is only refreshed in Update when a ped exists, so with no ped it keeps the last
            // measured value.
            build.Append(dist.ToString());
            if(!healthBarShown && health > 0)
            {
                build.Append("\nHP: ");
                build.Append(health);
            }
            return build.ToString();

        }

        // Function for generating the dispay just to keep the update slimmer
        string GetFiringDisplayString(bool healthBarShown, int health, bool dead)
        {
            // Shows the name and the shot counter, such as "Current shot: 1/3".
            StringBuilder build = new StringBuilder();
            build.Append("Target: \n");
            build.Append(pedName);

            
            build.Append("\nCurrent shot: ");
            build.Append(Core.VATS.FiringCurrentShot.ToString());
            build.Append("/");
            build.Append(Core.VATS.FiringTotalShot.ToString());


            // For a dead target, the distance and HP lines are left out.
            if(!dead)
            {
                build.Append("\nDISTANCE: ");
                build.Append(dist);
                if (!healthBarShown && health > 0)
                {
                    build.Append("\nHP: ");
                    build.Append(health.ToString());
                }
            }
            

            return build.ToString();
        }

        /// <summary>
        /// Goes into healthText, not statText, when the firing target is dead.
        /// </summary>
        private string deadString = "DEAD";


        Point textPoint = Point.Empty;
        Point textFiring;
        Point textTargeting;
        /// <summary>
        /// Firing layout: the 150-wide panel sits near the bottom centre of the screen.
        /// </summary>
        Point containerFiring = new Point(UI.WIDTH / 2 - 80, UI.HEIGHT - 70);
        Point containerTargeting;
        /// <summary>
        /// Whole-metre distance cached between ticks. It is read by both display-string builders.
        /// </summary>
        int dist;


        /// <summary>
        /// Keyboard prefix for the speed readout, showing the VatsLeft and VatsRight keys. It is
        /// built once at field initialisation.
        /// </summary>
        string pcSpeedShow = KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Speed:", StringColor.Yellow, SettingsManager.VatsLeft, SettingsManager.VatsRight);

        string xboxSpeedShow = KeyLabelBuilder.BuildLabel(InputSource.KeyboardMouse, "Speed:\n", StringColor.Yellow, "D-Pad L", "D-Pad R");




        /// <summary>
        /// Runs each tick, but only while Active. The stats panel is drawn first and the help panel
        /// last, after both layouts have set their captions.
        /// </summary>
        protected override void Update(int tick)
        {
            if (!Active)
            {
                return;
            }

            // An empty display string is replaced by "(Unidentified)", so the name line is never
            // blank.
            pedName = Core.VATS.CurrentDisplayString;
            if (pedName == "")
            {
                pedName = "(Unidentified)";
            }


            statText.Scale = 0.4f;
            // Drawn before this tick's captions are set below, so the stats panel shows the text
            // set by the previous Update.
            stats.Draw();


            Ped ped = Core.VATS.CurrentDisplayPed;
            // Targeting layout: restores the positions, scales and size that the firing branch
            // changes.
            if (!Core.VATS.Firing)
            {

                text.Position = textTargeting;
                text.Scale = 0.3f;
                textTwo.Scale = 0.3f;
                container.Position = containerTargeting;
                container.Size = new Size(120, 100);
                // hp stays 0 when there is no ped, which keeps the HP line out of the targeting
                // string.
                int hp = 0;
                if(ped != null)
                {
                    hp = ped.Health;
                    // The distance to the player is truncated to an int, so 12.9 shows as 12.
                    dist = (int)Core.VATS.CurrentDisplayPed.Position.DistanceTo(Game.Player.Character.Position);
                }
                statText.Centered = true;
                statText.Caption = GetTargetingDisplayString(SettingsManager.UseFalloutTargetHealthHud, hp);

                // Keyboard users see the prompts built from their bindings. Controller users see a
                // fixed string that uses game colour codes.
                if (Core.InputSource == InputSource.KeyboardMouse)
                {
                    text.Caption = keyList;
                }
                else
                {
                    text.Caption = "[D-L/R] Targets \n[D-U/D] Limbs \n(RT) Spend\n(LBUMP) Remove\n~g~(A)~s~ Perform~s~\n~r~(B)~s~/(RB)Cancel";
                }


                if (Core.InputSource == InputSource.KeyboardMouse)
                {
                    textTwo.Caption = keyListTwo;
                }
                else
                {
                    // The controller text fits in one block, so the second one is emptied.
                    textTwo.Caption = "";
                }

                healthText.Caption = "";

            }
            // While firing
            else
            {

                // Firing layout: a shorter, wider panel with the speed readout in place of the key
                // prompts.
                text.Position = textFiring;
                container.Size = new Size(150, 50);
                container.Position = containerFiring;
                textTwo.Caption = string.Empty;
                healthText.Color = Color.White;
                if (ped != null)
                {
                    string s = "";
                    // For a dead ped, healthText reads "DEAD" in light red.
                    if (ped.IsDead)
                    {
                        s = deadString;
                        statText.Caption = "";
                        healthText.Color = Color.FromArgb(255, 255, 100, 100);
                    }
                    else
                    {
                        // With the Fallout-style health HUD on, the numeric HP caption is left
                        // empty.
                        if (SettingsManager.UseFalloutTargetHealthHud)
                        {
                            s = string.Empty;
                        }
                        else
                        {
                            s = ped.Health.ToString();
                        }

                        // Hide the normal hp value
                        if (!SettingsManager.UseFalloutTargetHealthHud)
                        {
                            healthText.Color = Color.Transparent;
                        }
                    }
                    healthText.Caption = s;
                }
                else
                {
                    healthText.Caption = string.Empty;
                }
                // health stays 0 when there is no ped, so GetFiringDisplayString adds no HP line.
                int health = 0;

                if (ped != null)
                {
                    health = ped.Health;
                }

                statText.Caption = GetFiringDisplayString(SettingsManager.UseFalloutTargetHealthHud, health, ped != null && ped.IsDead);


                text.Scale = 0.5f;
                // The time scale is shown in tenths and truncated: 0.25 gives 2, and 1.0 gives 10.
                int modSpeed = (int)(Core.VATS.CustomTimeScale * 10);
                text.Caption = GetSpeedShow(modSpeed);
                if (Core.InputSource == InputSource.KeyboardMouse)
                {
                    text.Scale = 0.4f;
                }
            }

            // Centering is set on every tick, after either layout has set the positions.
            text.Centered = true;
            textTwo.Centered = true;
            container.Draw();
        }


        /// <summary>
        /// Adds the whole-number speed to the prefix for the current input source, such as the
        /// keyboard prefix followed by "5".
        /// </summary>
        string GetSpeedShow(int speed)
        {
            StringBuilder build = new StringBuilder();
            if (Core.InputSource == InputSource.KeyboardMouse)
            {
                build.Append(pcSpeedShow);
            }
            else
            {
                build.Append(xboxSpeedShow);
            }

            build.Append(speed.ToString());


            return build.ToString();
        }
    }
}
