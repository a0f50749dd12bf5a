/*
 * Scripted game sessions drive the dialogue, target-panel and quick-options features through text
 * commands, then check the printed transcript. Before and Session.After cut that transcript around
 * the echo of a command, so each assertion reads only the screen or world dump it means. Each
 * dialogue test spawns the same stranger, opens the talk with Z and moves the mouse onto a fixed
 * reply row before clicking, so the row constants decide which answer is picked.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class TalkTests
    {
        const string Stranger = "ped Prisoner01SMY 0 3 0";
        // Reply rows of the dialogue window in desktop pixels (1920x1080): 0 to 3 from the top.
        const string Reply0 = "mouse 600 908";
        /// <summary>
        /// Rows are 30 px apart, so row n sits at y = 908 + 30n; row 1 is 938.
        /// </summary>
        const string Reply1 = "mouse 600 938";
        const string Reply2 = "mouse 600 968";
        const string Reply3 = "mouse 600 998";

        static string Before(string output, string command)
        {
            // Cuts at the first echo of the command, so a repeated command such as "key Z" splits
            // at its first run; if the command never ran, IndexOf gives -1 and Substring throws.
            return output.Substring(0, output.IndexOf("> " + command + "\n"));
        }

        [Fact]
        public void TargetPanelShowsPersonNameVehicleMakeAndPlateAndItemName()
        {
            // The stranger is north at (0, 3, 0), the car west at (-4, 0, 0) and the prop south at
            // (0, -2, 0). Headings 90 and 180 turn the crosshair onto the car, then onto the prop.
            string output = Session.Run(Stranger, "vehicle Crusader -4 0 0", "prop 1085274000 0 -2 0", "tick 3", "screen",
                "key Z", "key Z", "tick 2", "screen", "player 0 0 0 90", "key Z", "tick 2", "screen", "player 0 0 0 180", "tick 2", "screen");
            // Before the first talk the name is still unknown. The two Z presses open and close a
            // talk, and the panel then shows the learned name.
            Assert.Contains("centered: UNKNOWN", Session.After(Before(output, "key Z"), "screen"));
            Assert.Contains("centered: Harold Taylor", Session.After(Before(output, "player 0 0 0 90"), "screen"));
            Assert.Contains("centered: Make: Crusader\nPlate: FOSA", Session.After(Before(output, "player 0 0 0 180"), "screen"));
            string prop = Session.After(output, "screen");
            Assert.Contains("centered: Pizza Box | Empty", prop);
            // The plain crosshair dot at the screen centre is a 2x2 rect.
            Assert.Contains("rect (639, 359) 2x2 argb(135,255,255,255)", prop);
        }

        [Fact]
        public void CrosshairSettingsColourOrHideTheDot()
        {
            string coloured = Session.RunWithSettings(new[] { "Crosshair.useCustomFosaCrosshairColor=true", "Crosshair.crosshairR=255" }, "tick 2", "screen");
            // A custom red of 255 keeps alpha 100, while the default dot uses alpha 135.
            Assert.Contains("rect (639, 359) 2x2 argb(100,255,0,0)", Session.After(coloured, "screen"));
            string hidden = Session.RunWithSettings(new[] { "Crosshair.showFosaCrosshair=false" }, "tick 2", "screen");
            Assert.DoesNotContain("rect (639, 359)", Session.After(hidden, "screen"));
        }

        [Fact]
        public void TalkShowsCameraLineRepliesAndNameTagClickMovesOnAndZEnds()
        {
            // Reply1 is clicked, then Z is pressed again to end the talk. The world dump
            // afterwards shows control handed back and no scripted camera.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 3", "screen", "world", Reply1, "click", "tick 2", "screen", "key Z", "tick 2", "world");
            string opened = Before(output, Reply1);
            string window = Session.After(opened, "screen");
            Assert.Matches(@"scale 0\.45: .*Harold", window);
            Assert.Contains("scale 0.3: I need to make a couple quick bucks.  Got any work you need done?", window);
            Assert.Contains("scale 0.3: You fucking what, mate?", window);
            Assert.Contains("scale 0.7: Harold Taylor", window);
            // The talk camera sits 3.5 units behind the player and 0.1 up while the player has no
            // control.
            Assert.Contains("rendering camera at (0, -3.5, 0.1)", Session.After(opened, "world"));
            Assert.Contains("can control False", Session.After(opened, "world"));
            string next = Session.After(output, "screen");
            Assert.Contains("scale 0.45: Yeah, I might have some work.", next);
            Assert.Contains("scale 0.3: I've got a particular set of skills. (Assassination)", next);
            string closed = Session.After(output, "world");
            Assert.Contains("can control True", closed);
            Assert.DoesNotContain("rendering camera", closed);
        }

        [Fact]
        public void CancellingReplyEndsTalkAndLaterTalkEndedByReloadFreesThePed()
        {
            // Reply0 and the clicks that follow run a talk to its end. A second talk is then
            // opened and cut short by R; the ped must say its goodbye rather than stay held.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 2", Reply0, "click", "tick", "click", "tick", "click", "tick 2", "world",
                "key Z", "tick 2", "key R", "tick 2", "screen");
            Assert.Contains("can control True", Session.After(output, "world"));
            Assert.Contains("rect (639, 359)", Session.After(output, "screen"));
            Assert.Contains("speech ped#2 Prisoner01SMY: GENERIC_BYE", Session.After(output, "key R"));
        }

        [Fact]
        public void HiredBodyguardIsArmedBlippedGreenAndFollows()
        {
            // Teleporting to x = 30 and waiting 60 ticks checks that the bodyguard follows to
            // about x = 29.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 2", Reply2, "click", "tick 2", Reply0, "click", "tick 2",
                "player 30 0 0 0", "tick 60", "world");
            Assert.Contains("notify: Harold Taylor is now a Bodyguard!", output);
            string world = Session.After(output, "world");
            Assert.Matches(@"ped#2 Prisoner01SMY at \(29\.\d+, [-\d.]+, 0\) .* group gtafoHomies task none weapon BullpupRifle", world);
            Assert.Matches(@"blip at \(29\.\d+, [-\d.]+, 0\) Green", world);
        }

        [Fact]
        public void PayingForAPartnershipWithoutTheMoneyFails()
        {
            // The greeting, "Let's ally up." (speech 40 fails), "Five grand." and "[Pay $20,000]" with $500.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 2", Reply0, "click", "tick 2", Reply2, "click", "tick 2",
                Reply0, "click", "tick 2", "click", "tick 3", "world");
            Assert.DoesNotContain("is now a Bodyguard", output);
            // The money is unchanged, which shows the $20,000 payment was refused.
            Assert.Contains("money 500,", Session.After(output, "world"));
        }

        [Fact]
        public void AngeredPedAimsAtThePlayerThenFights()
        {
            // Reply3 angers the ped. Reply0 on the angry prompt then makes it attack, so a shot
            // appears in the final ticks.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 2", Reply3, "click", "tick 2", "world", Reply0, "click", "tick 3", "screen");
            Assert.Matches("ped#2 Prisoner01SMY .* group gtafoEnemies task AimAt player#1 Player weapon", Session.After(output, "world"));
            Assert.Contains("shot ped#2 Prisoner01SMY -> player#1 Player", Session.After(output, "tick 3"));
        }

        [Fact]
        public void ApologisingToAnAngeredPedCalmsIt()
        {
            // Reply1 on the angry prompt is the apology, and the ped returns to the ambient group.
            string output = Session.Run(Stranger, "tick 3", "key Z", "tick 2", Reply3, "click", "tick 2", Reply1, "click", "tick 3", "world");
            Assert.Matches("ped#2 Prisoner01SMY .* group gtafoAmbients task StandStill", Session.After(output, "world"));
        }

        [Fact]
        public void QuickOptionsSendKnownPersonToTheCrosshairPoint()
        {
            // Z twice makes the ped known. Holding E opens the menu and W scrolls while it is
            // open. After turning to heading 90, W and E pick the hold option, sending the ped
            // west to about x = -3.
            string output = Session.Run(Stranger, "tick 3", "key Z", "key Z", "tick 2", "down E", "tick 2", "key W", "tick", "up E", "tick 2", "screen",
                "player 0 0 0 90", "tick", "key W", "tick", "key E", "tick 3", "world");
            string menu = Session.After(output, "screen");
            Assert.Contains("centered: ACTIONS", menu);
            Assert.Contains("centered: DIPLOMACY", menu);
            Assert.Contains("centered: MISC", menu);
            Assert.Contains("centered: Hold Position on Crosshair", menu);
            Assert.Contains("centered: Scroll ~y~[W]~s~  Confirm ~y~[E]~s~    Cancel ~y~[N]~s~", menu);
            Assert.Matches(@"ped#2 Prisoner01SMY at \(-3\.\d+, 0\.\d+, 0\)", Session.After(output, "world"));
        }

        [Fact]
        public void QuickOptionsCancelKeyWhileEIsHeldClosesTheMenu()
        {
            // N is pressed while E is still held, and the menu must then close.
            string output = Session.Run(Stranger, "tick 3", "key Z", "key Z", "tick 2", "down E", "tick 2", "key N", "tick 2", "screen");
            Assert.DoesNotContain("centered: ACTIONS", Session.After(output, "screen"));
        }
    }
}
