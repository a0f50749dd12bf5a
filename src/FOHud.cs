/*
 * Draws the player's health bar and the AP and ammo panel on each update, plus a red health bar
 * for a targeted ped. Textures are PNG files under the assembly directory, chosen by
 * SettingsManager.FalloutHudColor and CompassPosition. Bar length is health divided by a fixed
 * factor, drawn as one small blip texture per step. The target bar follows the raycast hit ped
 * outside VATS and the VATS target inside it. The reserve ammo count and the current weapon hash
 * are the only values kept between frames.
 */
using System.Drawing;
using System.Media;
using System.Text;
using FalloutSanAndreas;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class FOHud : QuickUpdater
    {
        public FOHud() : base()
        {
        }

        /// <summary>
        /// Each colour has its own set of frame, bar and blip images, built as paths under the
        /// assembly directory.
        /// </summary>
        private string redHud = Shortcuts.AssemblyDirectory + "\\redblip\\healthbarred.png";
        private string redblip = Shortcuts.AssemblyDirectory + "\\redblip\\redblip.png";

        private string orangeNoCompHud = Shortcuts.AssemblyDirectory + "\\orangeblip\\healthbar_nocomp.png";
        private string orangeHud = Shortcuts.AssemblyDirectory + "\\orangeblip\\healthbar_blank.png";
        private string greenNoCompHud = Shortcuts.AssemblyDirectory + "\\greenblip\\healthbar_nocomp.png";
        private string greenHud = Shortcuts.AssemblyDirectory + "\\greenblip\\healthbar_blank.png";

        private string orangeblip = Shortcuts.AssemblyDirectory + "\\orangeblip\\orangeblip.png";
        private string greenBlip = Shortcuts.AssemblyDirectory + "\\greenblip\\greenblip.png";

        private string greenApBlip = Shortcuts.AssemblyDirectory + "\\greenblip\\apblip.png";
        private string orangeApblip = Shortcuts.AssemblyDirectory + "\\orangeblip\\apblip.png";

        private string greenAp = Shortcuts.AssemblyDirectory + "\\greenblip\\apbar.png";
        private string orangeAp = Shortcuts.AssemblyDirectory + "\\orangeblip\\apbar.png";

        /// <summary>
        /// Written at the end of each panel draw and read on the next one.
        /// </summary>
        private int reserveAmmo;
        private WeaponHash activeWeap = WeaponHash.Unarmed;

        /// <summary>
        /// Nothing is drawn while the Fallout health HUD setting is off, and the AP panel is also
        /// skipped while the radial controller's ChoosingOrPageTwo flag is set.
        /// </summary>
        protected override void Update(int tick)
        {
            if (SettingsManager.UseFalloutPlayerHealthHud)
            {
                PlayerHealthGUIUpdate();
                if (Core.RadialController.ChoosingOrPageTwo == false)
                    PlayerAPGUIUpdate();
            }
        }

        private void PlayerAPGUIUpdate()
        {
            // The AP and ammo panel has its own setting, checked inside the health HUD setting.
            if (!SettingsManager.ShowApAmmoBar) return;

            // Drawn while alive and out of conversation, or at any time VATS is active.
            if ((Game.Player.IsAlive && !Core.Dialogue.InConversation) || Core.VATS.Active)
            {
                string blip = greenApBlip;
                string apBar = greenAp;
                Color apColor = Core.PrimaryGreen;
                // HUD colour 1 or 3 uses the orange bar and blips with PrimaryColor text, and
                // every other value keeps green.
                if (SettingsManager.FalloutHudColor == 1 || SettingsManager.FalloutHudColor == 3)
                {
                    blip = orangeApblip;
                    apBar = orangeAp;
                    apColor = Core.PrimaryColor;
                }

                // Anchor of the panel; the ammo box, text, bar and blips are placed as offsets
                // from it.
                Point point = new Point(832, UI.HEIGHT - 155);
                // Player health maps to blips at one per 3 points, clamped to 0..100; for example,
                // 200 health gives 66 blips.
                int health = Game.Player.Character.Health /3;
                if (health > 100)
                    health = 100;
                if (health < 0)
                    health = 0;
                if (health > blip.Length)
                    health = blip.Length;

                StringBuilder sb = new StringBuilder();
                sb.Append(Game.Player.Character.Weapons.Current.AmmoInClip);
                sb.Append(" / ");
                // reserveAmmo is set at the end of the previous frame, so the reserve count shown
                // lags by one frame.
                sb.Append(reserveAmmo);
                int ammoTextLength = sb.ToString().Length;

                Color ammoBoxColor;
                // Colours 0 and 3 give a dark green ammo box and others a brown one, so colour 3
                // pairs an orange bar with a green box.
                if (SettingsManager.FalloutHudColor == 0 || SettingsManager.FalloutHudColor == 3)
                    ammoBoxColor = Color.FromArgb(150, 0, 51, 25);
                else ammoBoxColor = Color.FromArgb(150, 65, 37, 0);

                new UIRectangle(new Point(point.X + 152, UI.HEIGHT - 118), new Size(108, 32), ammoBoxColor).Draw();

                // The text moves 3 px left per character to stay roughly centred; "30 / 120" has 8
                // characters, so X is 832 + 198 - 24 = 1006.
                new UIText(sb.ToString(), new Point(point.X + 198 - (ammoTextLength * 3), point.Y + 42), 0.4f, apColor).Draw();

                UI.DrawTexture(apBar, 0, -6, 50, point, new Size(202 + 58, 70));

                // At zero health, blips are skipped, so a player at zero health in VATS sees only
                // the empty bar. Each blip passes its loop index as the texture index, keeping the
                // repeated draws of one file apart.
                if (Game.Player.Character.Health > 0)
                {
                    // Draws one blip per health step, from right to left.
                    for (int i = 0; i < health; i++)
                        UI.DrawTexture(blip, i, -6, 50, new Point(point.X + 250 - (i * 6), UI.HEIGHT - 135), new Size(7, 13));    
                }
        
                    // Computed after drawing, so the value is shown on the next frame. The weapon
                    // icon is hidden only on frames when this panel is drawn.
                    reserveAmmo = Game.Player.Character.Weapons.Current.Ammo - Game.Player.Character.Weapons.Current.AmmoInClip;
                    UI.HideHudComponentThisFrame(HudComponent.WeaponIcon);
                    activeWeap = Game.Player.Character.Weapons.Current.Hash;
                
            }
        }

        private void PlayerHealthGUIUpdate()
        {
            // Same visibility rule as the AP panel: alive and out of conversation, or in VATS.
            if ((Game.Player.IsAlive && !Core.Dialogue.InConversation) || Core.VATS.Active)
            {
                string blip = greenBlip;
                string hud = greenHud;
                // CompassPosition 0 uses the frame made to sit with the compass, and any other
                // value uses the no-compass frame. Colours 0 and 3 pick green frames, and every
                // other value picks orange.
                if (SettingsManager.CompassPosition == 0)
                {
                    if (SettingsManager.FalloutHudColor == 0 || SettingsManager.FalloutHudColor == 3)
                    hud = greenHud;
                    else hud = orangeHud;
                }
                else
                {
                    if (SettingsManager.FalloutHudColor == 0 || SettingsManager.FalloutHudColor == 3)
                        hud = greenNoCompHud;
                    else hud = orangeNoCompHud;
                }
                // Blip colour uses a different rule from the frame, so colour 3 gives a green
                // frame with orange blips and colour 2 an orange frame with green blips.
                if (SettingsManager.FalloutHudColor == 1 || SettingsManager.FalloutHudColor == 3)
                    blip = orangeblip;

                // Same mapping as the AP panel: one blip per 3 health, clamped to 0..100.
                int health = Game.Player.Character.Health /3;
                if (health > 100)
                    health = 100;
                if (health < 0)
                    health = 0;
                if (health > greenBlip.Length)
                    health = greenBlip.Length;
                UI.DrawTexture(hud, 0, -6, 50, new Point(225, UI.HEIGHT - 155), new Size(235, 70));
                // Blips grow left to right from X 230, 6 px apart.
                if(Game.Player.Character.Health >0)
                {
                    for (int i = 0; i < health; i++)
                        UI.DrawTexture(blip, i, -6, 50, new Point(230 + (i * 6), UI.HEIGHT - 135), new Size(7, 13));
                }
            }
            // The target bar is drawn only with its own setting on and the Pipboy closed, and it
            // is independent of whether the player bar was drawn.
            if(SettingsManager.UseFalloutTargetHealthHud && !Core.Pipboy.Visible)
            {
                // Outside VATS and conversation, the raycast hit ped is shown; a hit ped during
                // conversation outside VATS gets no bar.
                if(Core.Raycaster.HitPed != null && !Core.VATS.Active && !Core.Dialogue.InConversation)
                {
                    PedHealthUpdate(Core.Raycaster.HitPed);
                    return;
                }
                else if(Core.VATS.Active)
                {
                    // In VATS, the ped being fired at takes priority over the one being looked at.
                    // Either may be null, and then no bar is drawn that frame.
                    if(Core.VATS.Firing)
                    {
                        if (Core.VATS.FiredAt != null)
                        {
                            PedHealthUpdate(Core.VATS.FiredAt);
                        }
                        return;
                    }
                    else if(Core.VATS.LookingAtTarget)
                    {
                        if (Core.VATS.CurrentDisplayPed != null) PedHealthUpdate(Core.VATS.CurrentDisplayPed);
                        return;
                    }
                }
            }
        }

        private void PedHealthUpdate(Ped ped)
        {
            // Ped health maps at one blip per 4 points, so 400 health fills the 100-blip bar.
            int health = ped.Health / 4; //fixed length
            // Max health 50 doubles the count, and max health 75 scales it by 4/3 after integer
            // division. For example, 75 health gives 18, then (18 / 3) * 4 = 24 blips, and 50
            // health gives 12 * 2 = 24.
            if (ped.MaxHealth == 50)
                health *= 2;
            else if (ped.MaxHealth == 75)
            {
                health = (health / 3) * 4;
            }
            if (health > 100)
                health = 100;
            if (health < 0)
                health = 0;
            if (health > redblip.Length)
                health = redblip.Length;
            // The frame sits above the player bars, and its blips start at X 552, 7 px apart.
            UI.DrawTexture(redHud, 0, -6, 50, new Point(497, UI.HEIGHT - 225), new Size(290, 100));
            for (int i = 0; i < health; i++)
                UI.DrawTexture(redblip, i, -6, 50, new Point(552 + (i * 7), UI.HEIGHT - 198), new Size(7, 13));
        }
    }
}
