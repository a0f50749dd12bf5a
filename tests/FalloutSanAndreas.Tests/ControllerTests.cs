/*
 * Drives scripted sessions with input switched to a game pad by the pad command, naming controls
 * and ticking frames between them, then checks the recorded output. Several tests cut the output
 * before the last occurrence of a command, so Session.After reads an earlier screen or world dump.
 */
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class ControllerTests
    {
        const string Ped = "ped Prisoner01SMY 0 3 0";

        [Fact]
        public void PadDPadRightOpensPipboyAndBClosesIt()
        {
            // With the pad active, the world dump taken after DPadRight shows time scale 0. The
            // screen dump taken after B must no longer list the pipboy texture.
            string output = Session.Run("tick", "pad", "tick", "control DPadRight", "tick", "world", "control B", "tick", "screen");
            Assert.Contains("time scale 0", Session.After(output, "world"));
            Assert.DoesNotContain("pipboy.png", Session.After(output, "screen"));
        }

        [Fact]
        public void PadRBEntersVatsAndPadPicksLimbSpendsAndPerforms()
        {
            string output = Session.Run("pad", Ped, "tick 5", "control RB", "tick 3", "control DPadDown", "tick", "control Attack", "tick", "control A", "tick 60");
            Assert.Contains("screen effect SwitchSceneNeutral", output);
            Assert.Contains("shot player#1 Player -> ped#2 Prisoner01SMY IK_Root", output);
        }

        [Fact]
        public void PadDPadDownShoutsAndR3GrabsAndReleasesProp()
        {
            string output = Session.Run("pad", "tick", "control DPadDown", "tick", "prop 1085274000 0 3 0", "tick 2", "control R3", "tick", "world", "control R3", "tick", "world");
            Assert.Contains("explosion", Session.After(output, "control DPadDown"));
            // Cutting the output before the second R3 leaves the dump taken while the prop is
            // held, which shows it frozen. The final dump, taken after release, must show no
            // frozen prop.
            Assert.Contains("prop#2 1085274000 at (0, 3, 0) heading 0 health 100/100 frozen", Session.After(output.Substring(0, output.LastIndexOf("> control R3")), "world"));
            Assert.DoesNotContain("frozen", Session.After(output, "world"));
        }

        [Fact]
        public void PadATalksToPedAndConfirmsReply()
        {
            // Two DPadDown presses choose the reply that A confirms, and that confirmed reply is
            // what the bodyguard message checks.
            string output = Session.Run("pad", Ped, "tick 5", "control A", "tick 15", "control DPadDown", "tick", "control DPadDown", "tick", "control A", "tick");
            Assert.Contains("speech ped#2 Prisoner01SMY: CHAT_STATE", output);
            Assert.Contains("is now a Bodyguard!", output);
        }

        [Fact]
        public void PadBEndsATalk()
        {
            string output = Session.Run("pad", Ped, "tick 5", "control A", "tick 3", "control B", "tick 3", "world");
            Assert.Contains("speech ped#2 Prisoner01SMY: GENERIC_BYE", Session.After(output, "control B"));
            // "can control True" shows that the player got control back once B ended the talk.
            Assert.Contains("can control True", Session.After(output, "world"));
        }

        [Fact]
        public void PadQuickOptionsOpenScrollAndCancelWithPadHelp()
        {
            string output = Session.Run("pad", Ped, "tick 5", "control A", "tick 15", "keyboard", "key Z", "pad", "tick 5",
                "control R3", "tick", "control DPadRight", "tick", "screen", "control B", "tick", "screen");
            // The text before the last B holds the open menu's dump. The final dump, taken after B
            // cancels, must have no ACTIONS title.
            string menu = Session.After(output.Substring(0, output.LastIndexOf("> control B")), "screen");
            Assert.Contains("argb(255,255,255,255) scale 0.3 centered: ACTIONS", menu);
            Assert.Contains("Choose ~g~(A)~s~", menu);
            Assert.DoesNotContain("ACTIONS", Session.After(output, "screen"));
        }

        [Fact]
        public void PadQuickOptionsPageTwoShowsPadHelp()
        {
            string output = Session.Run("pad", Ped, "tick 5", "control A", "tick 15", "keyboard", "key Z", "pad", "tick 5",
                "control R3", "tick", "control DPadRight", "tick", "control A", "tick", "screen");
            Assert.Contains("centered: Scroll ~y~(DPad R)~s~   Confirm~g~(A)~s~    Cancel~r~(B)~s~", Session.After(output, "screen"));
        }

        [Fact]
        public void KeyboardAfterPadKeepsItsKeysAndShowsKeyboardHelp()
        {
            // Keys still act after switching back from the pad. H leads to time scale 0 in the
            // world dump, and Z with E held shows the menu with keyboard help.
            string output = Session.Run("pad", Ped, "tick", "keyboard", "tick", "key H", "tick", "world", "key R", "key Z", "tick 15", "key Z", "tick 5", "down E", "tick 3", "screen");
            Assert.Contains("time scale 0", Session.After(output, "world"));
            string menu = Session.After(output, "screen");
            Assert.Contains("ACTIONS", menu);
            Assert.Contains("Choose by", menu);
        }
    }
}
