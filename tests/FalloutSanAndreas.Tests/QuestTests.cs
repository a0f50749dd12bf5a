using System.Linq;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class QuestTests
    {
        // Z on a ped 3 m ahead, then the replies "work?" (row 1), "Assassination" (row 0) and
        // "Not far." (row 0). Reply rows sit at desktop y 900 + 30 per row on a 1920x1080 screen.
        // The giver is ped#2; its target spawns 50 m behind it, at (6, 53, 0).
        static string[] AfterAcceptingNearQuest(params string[] more)
        {
            string[] accept =
            {
                "tick", "ped Prisoner01SMY 0 3 0", "tick 3", "key Z", "tick 3",
                "mouse 600 938", "click", "tick 2", "mouse 600 908", "click", "tick 2", "click", "tick 3", "world"
            };
            return accept.Concat(more).ToArray();
        }

        [Fact]
        public void KillingTheTargetAndTurningInPaysPlaysTheSoundAndRemovesTheBlips()
        {
            string output = Session.Run(AfterAcceptingNearQuest(
                "player 6 50 0 0", "tick 3", "key X", "tick 3",
                "player 0 0 0 0", "tick 3", "key Z", "tick 3", "screen",
                "mouse 600 908", "click", "tick 3", "world"));
            string accepted = output.Substring(0, output.IndexOf("> player 6 50 0 0"));
            Assert.Contains("Take out ~r~", accepted);
            Assert.Contains("~g~$: 5000", accepted);
            Assert.Contains("blip at (6, 53, 0) Red flashing", accepted);
            Assert.Contains("~g~SUCCESS: ~b~", output);
            Assert.Contains("Thank you.  I'll be here with more work", Session.After(output, "screen"));
            Assert.Contains("sound: mission complete FRANKLIN_BIG_01", Session.After(output, "click"));
            string world = Session.After(output, "world");
            Assert.Contains("money 5500", world);
            Assert.DoesNotContain("blip", world);
        }

        [Fact]
        public void GiverDyingFailsTheQuestAndTheTargetPaysForTheWarning()
        {
            // The shout at the player kills the giver 3 m away; the target is 50 m off.
            string output = Session.Run(AfterAcceptingNearQuest(
                "key X", "tick 3",
                "player 6 50 0 0", "tick 3", "key Z", "tick 3", "screen",
                "mouse 600 908", "click", "tick 3", "world"));
            Assert.Contains("~r~FAILED:~s~ Questgiver ~b~", output);
            Assert.Contains("put a hit on you", Session.After(output, "screen"));
            Assert.Contains("money player: 500 -> 1334", output);
            Assert.DoesNotContain("blip", Session.After(output, "world"));
        }

        [Fact]
        public void TellingTheTargetBetraysTheGiver()
        {
            string output = Session.Run(AfterAcceptingNearQuest(
                "player 6 50 0 0", "tick 3", "key Z", "tick 3",
                "mouse 600 908", "click", "tick 3", "world", "key X", "tick 3"));
            Assert.Contains("~r~FAILED:~s~ You ratted out ~b~", output);
            string world = Session.After(output, "world");
            Assert.Matches(@"ped#2 Prisoner01SMY .* group gtafoEnemies", world);
            Assert.Contains("task Fight ped#2", world);
            Assert.Contains("blip at (0, 3, 0) Red", world);
            // Killing the target afterwards leaves the quest failed.
            Assert.Contains("killed ped#3", Session.After(output, "key X"));
            Assert.DoesNotContain("SUCCESS", output);
        }

        [Fact]
        public void SendingABodyguardHomeBringsACarThatPicksThemUp()
        {
            // Hire with "I'm in need of a mercenary." (row 2), close with "Ok", then talk again
            // and pick "Your work is done here" (row 2).
            string output = Session.Run(
                "tick", "ped Prisoner01SMY 0 3 0", "tick 3", "key Z", "tick 3",
                "mouse 600 968", "click", "tick 2", "mouse 600 908", "click", "tick 3",
                "key Z", "tick 3", "mouse 600 968", "click", "tick 400", "world");
            Assert.Contains("notify: A vehicle is on its way to take", output);
            Assert.Contains("created vehicle#3 Crusader", output);
            string world = Session.After(output, "world");
            Assert.Matches(@"ped#2 Prisoner01SMY .* in vehicle#3 Crusader", world);
            Assert.Matches(@"ped#4 \d+ .* task Cruise vehicle#3 Crusader in vehicle#3 Crusader", world);
        }
    }
}
