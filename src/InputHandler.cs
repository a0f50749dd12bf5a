/*
 * Routes keyboard and controller input to the game systems reached through Core. Key events go to
 * the radial menu, VATS and lifter first. OnKeyUp then handles VATS entry, Pipboy toggling,
 * shouting, debug spawns, and interact or cancel, while OnTick polls controller input each frame
 * through XboxController. Counters kept between calls tell taps from holds: invTick counts
 * key-down repeats, fusTick counts held frames, stealTick counts lift starts, and outsideRayTick
 * counts frames the crosshair has been off a held prop.
 */
using GTA;
using GTA.Native;
using System.Windows.Forms;

namespace Zalnovel
{
    public class InputHandler
    {
        private static bool _helpF5 = true;
        bool _shouting;
        int fusTick;
        int outsideRayTick;
        int stealTick, invTick;

        public void OnKeyDown(KeyEventArgs e)
        {
            // Key-down repeats while the key is held, so invTick grows with hold time; OnKeyUp
            // reads it to tell a tap from a hold.
            if (e.KeyCode == SettingsManager.InventoryKey)
                invTick++;

            Core.RadialController.OnKeyDown(e);
            Core.VATS.OnKeyDown(e);
            Core.Lifter.OnKeyDown(e);
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            Core.RadialController.OnKeyUp(e);
            Core.Pipboy.OnKeyUp(e);
            Core.LootManager.OnKeyUp(e);
            Core.VATS.OnKeyUp(e);
            Core.Lifter.OnKeyUp(e);

            if (e.KeyCode == SettingsManager.VatsInitiate)
            {
                SystemsManager.TryEnterVATS();
            }
            if (e.KeyCode == SettingsManager.InventoryKey)
            {
                // A tap (one key-down, invTick 1) opens the Pipboy and a longer hold does not, but
                // any release closes an open Pipboy. The counter resets on every release.
                if (invTick < 2 && !Core.Pipboy.Visible)
                {
                    SystemsManager.Toggle();
                }
                else if (Core.Pipboy.Visible)
                {
                    SystemsManager.Toggle();
                }
                invTick = 0;
            }

            if (e.KeyCode == SettingsManager.ShoutKey)
            {
                // PerformFusRoDah takes and returns the shouting state, so the result must be
                // stored back for the next press.
                _shouting = Shortcuts.PerformFusRoDah(_shouting);
            }

            if (Core.DebugMode)
            { //invoke a hostile bunch of people at the crosshair location.
                switch (e.KeyCode)
                {
                    case Keys.G:
                        if (e.Shift)
                            Core.Spawner.CreateBunchaEnemiesAtLoc(Core.Raycaster.HitLoc, true);
                        else
                            Core.Spawner.CreateBunchaEnemiesAtLoc(Core.Raycaster.HitLoc, false);
                        break;
                    case Keys.N:
                        if (e.Shift)
                            Core.Spawner.CreateBunchaAlliedDogs(Core.Raycaster.HitLoc, true);
                        else Core.Spawner.CreateBunchaAlliedDogs(Core.Raycaster.HitLoc, false);
                        break;
                    case Keys.T:
                        if (!e.Shift)
                            PersonFactory.CreatePerson(new PersonCreationArgs());
                        break;
                }
            }
            // When cancel and interact share a key, one press does the first thing that applies:
            // close the loot menu, else leave the conversation, else interact.
            if (SettingsManager.MenuCancel == SettingsManager.InteractKey)
            {
                if (e.KeyCode == SettingsManager.InteractKey)
                {
                    if (Core.LootManager.Visible)
                        Core.LootManager.Toggle(false);
                    else if (Core.Dialogue.InConversation)
                        CancelDialogueMenu();
                    else Core.Raycaster.InteractWithCrosshair();
                }
            }
            else
            {
                // With separate keys, cancel only leaves a conversation, and interact is ignored
                // while VATS is active.
                if (e.KeyCode == SettingsManager.MenuCancel)
                {
                    if (Core.Dialogue.InConversation)
                        CancelDialogueMenu();
                }
                else if (e.KeyCode == SettingsManager.InteractKey && !Core.VATS.Active)
                {
                    Core.Raycaster.InteractWithCrosshair();
                }
            }
            // Any key release clears stealTick, which re-enables the controller interact that is
            // blocked once the count reaches 7.
            stealTick = 0;
        }
        public void CancelDialogueMenu()
        {
            // Passing null ends the conversation; the check makes this do nothing outside one.
            if (Core.Dialogue.InConversation) Core.Dialogue.SetPlayerConversation(null, false);
        }
        public void OnTick()
        {
            //open the Pipboy
            if (!Core.Busy && GTA.Game.IsControlJustReleased(2, GTA.Control.VehicleHeadlight) && !GTA.Game.IsControlPressed(2, GTA.Control.Aim)) Core.Pipboy.Toggle();

            XboxController();
        }
        public static bool HelpIsF5 => _helpF5;

        private void XboxController()
        {
            if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Cover))
            {
                SystemsManager.TryEnterVATS();
            }
            if (Core.Dialogue.InConversation)
            {
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Reload))
                {
                    Core.Raycaster.InteractWithCrosshair();
                }
            }
            else
            {
                // Skip-cutscene interacts only while fewer than 7 lift starts have been counted
                // since stealTick was last reset.
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.SkipCutscene) && stealTick < 7)
                {
                    Core.Raycaster.InteractWithCrosshair();
                }
            }
            {
                // Releasing this control drops a held prop. Otherwise, with the Pipboy closed and
                // a prop under the crosshair, it starts lifting and counts the start in stealTick.
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.SpecialAbilitySecondary) && Core.Lifter.Holding)
                {
                    stealTick = 0; //B BUTTON
                    Core.Lifter.OnStop();
                }
                else if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.SpecialAbilitySecondary) && !Core.Pipboy.Visible && Core.Raycaster.HitProp != null && !Core.Lifter.Holding)
                {
                    stealTick++;
                    Core.Lifter.OnStart();
                }
                // fusTick counts frames the character-wheel control is held while the Pipboy, VATS
                // and conversation are all closed.
                if (Function.Call<bool>(Hash.IS_CONTROL_PRESSED, 2, (int)GTA.Control.CharacterWheel) && !Core.Pipboy.Visible && !Core.VATS.Active && !Core.Dialogue.InConversation)
                {
                    fusTick++;
                }
                if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.CharacterWheel) && !Core.Busy && !GTA.Game.IsControlPressed(2, GTA.Control.Aim))
                {
                    // A release after fewer than 5 held frames counts as a tap and shouts: held 3
                    // frames shouts, held 20 does not. The counter resets on any release.
                    if (fusTick < 5)
                    { _shouting = Shortcuts.PerformFusRoDah(_shouting); }

                    fusTick = 0;
                }
                // A held prop is dropped once the crosshair has been off it for more than 75
                // consecutive ticks, so 76 ticks away drops it. Looking back at the prop resets
                // the count.
                if (Core.Lifter.Holding)
                {
                    if (outsideRayTick > 75)
                    {
                        Core.Lifter.OnStop();
                        outsideRayTick = 0;
                    }
                    else if (Core.Raycaster.HitEntity != Core.Lifter.Prop)
                    {
                        outsideRayTick++;
                    }
                    else outsideRayTick = 0;
                }
                else outsideRayTick = 0;
            }
            // Reload also closes the Pipboy and the loot menu when they are open.
            if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Reload) && Core.Pipboy.Visible)
            {
                Core.Pipboy.Toggle();
            }
            if (Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Reload) && Core.LootManager.Visible)
            {
                Core.LootManager.Toggle(false);
            }
            if (Core.VATS.Active)
            {
                // While VATS is active, controller input is passed to it each tick.
                Core.VATS.SendXboxInput(Core.InputSource);
            }
        }
    }
}
