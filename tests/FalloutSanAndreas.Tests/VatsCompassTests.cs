/*
 * Scripted sessions check VATS (slowed time, limb and target choice, action points and the shot it
 * fires) and the compass strip, whose letters and coloured markers move with the player's heading.
 * Upto and Session.After cut the transcript so each assertion reads the screen or world dump taken
 * at a chosen moment. Settings overrides from RunWithSettings switch keys and compass markers for
 * single tests.
 */
using System;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class VatsCompassTests
    {
        // s_m_y_cop_01 and g_m_y_ballaorig_01: the game starts them in COP and AMBIENT_GANG_BALLAS.
        const string Cop = "1581098148";
        const string Balla = "588969535";

        /// <summary>What the session printed before the first run of a command.</summary>
        static string Upto(string output, string command)
        {
            // Ordinal matching compares the echo byte for byte; a command that never ran makes
            // IndexOf return -1 and Substring throw.
            return output.Substring(0, output.IndexOf("> " + command + "\n", StringComparison.Ordinal));
        }

        [Fact]
        public void VatsPicksLimbAndTargetSpendsShotsAndShootsTheChosenLimb()
        {
            // B enters VATS. S, D and the clicks choose a limb and spend points, Tab moves to the
            // second ped, and E performs the shot. The final dump after 300 ticks shows the
            // result.
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "ped Prisoner01SMY 2 4 0", "tick 2",
                "key B", "tick 3", "world", "key S", "key D", "click", "click", "key Tab", "tick 2", "screen",
                "key E", "tick 300", "world");
            // VATS slows the game to a tenth of normal speed.
            Assert.Contains("time scale 0.1", Session.After(Upto(output, "key S"), "world"));
            string screen = Session.After(output, "screen");
            Assert.Contains("Target: (2/2)", screen);
            Assert.Contains("Spent points: 1/12", screen);
            // The chosen limb is drawn green and the others white.
            Assert.Contains("argb(255,255,255,255) scale 0.6 centered: Torso: 50%", screen);
            Assert.Contains("argb(255,100,255,100) scale 0.6 centered: Head: 50%", screen);
            Assert.Contains("Perform [~y~E~s~]", screen);
            Assert.Contains("shot player#1 Player -> ped#3 Prisoner01SMY IK_Root", output);
            string world = Session.After(output, "world");
            Assert.Contains("weapon Pistol 11/119", world);
            Assert.Contains("ped#3 Prisoner01SMY at (2, 4, 0) heading 0 health 75/100", world);
            Assert.Contains("time scale 1, wanted level 0, money 500, can control True", world);
        }

        [Fact]
        public void VatsLeftOnBAsTheShotGoesOutSpendsPointsWhenEnteredAgain()
        {
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "ped Prisoner01SMY 2 4 0", "tick 2", "key B", "tick 3",
                "click", "key E", "tick 2", "key B", "tick 3", "key B", "tick 3", "click", "tick 2", "screen");
            // The second entry shows a cap of 11 points rather than the 12 of a fresh session.
            Assert.Contains("Spent points: 1/11", Session.After(output, "screen"));
        }

        [Fact]
        public void VatsSpendKeyHeldLongStopsQueueingWhenReleased()
        {
            // The spend key is remapped to F and held for 20 steps. Only 11 of 12 points must end
            // up spent.
            string output = Session.RunWithSettings(new[] { "Keys.vatsPointAdd=F" }, "tick", "ped Prisoner01SMY 0 3 0",
                "ped Prisoner01SMY 2 4 0", "tick 2", "key B", "tick 3", "hold F 20", "key Tab", "tick 3", "screen");
            Assert.Contains("Spent points: 11/12", Session.After(output, "screen"));
        }

        [Fact]
        public void VatsOnATargetWithNoNearbyPedsTakesAAndLeavesOnB()
        {
            // A dog is no human, so VATS has it as target with an empty nearby list.
            string output = Session.Run("tick", "ped Chop 0 3 0", "tick 3", "key B", "tick 2", "screen",
                "key A", "key B", "tick 2", "world");
            Assert.Contains("Target: (1/0)", Session.After(output, "screen"));
            // Leaving with B on an empty nearby list must not stop the main script.
            Assert.DoesNotContain("script Zalnovel.Init stopped", output);
            Assert.Contains("time scale 1, wanted level 0, money 500, can control True", Session.After(output, "world"));
        }

        [Fact]
        public void BWhileQuickOptionsOpenOnAKnownPedLeavesTheScriptRunning()
        {
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "tick 2", "key Z", "tick 3", "key Z", "tick 3",
                "down E", "tick 2", "key B", "tick 2", "screen");
            Assert.DoesNotContain("script Zalnovel.Init stopped", output);
            Assert.Contains("ACTIONS", Session.After(output, "screen"));
        }

        [Fact]
        public void BOnAKnownPedEntersVatsOnTheKeyboard()
        {
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "tick 2", "key Z", "tick 3", "key Z", "tick 3", "key B", "tick 2", "world");
            Assert.Contains("time scale 0.1", Session.After(output, "world"));
        }

        [Fact]
        public void CompassLettersAndMarkersFollowHeading()
        {
            string output = Session.Run("tick", "ped " + Balla + " -5 0 0", "ped " + Cop + " 3 3 0", "waypoint 100 0", "tick 5",
                "screen", "player 0 0 0 90", "tick 3", "screen");
            string north = Session.After(Upto(output, "player 0 0 0 90"), "screen");
            // Strip at x 225, its centre at 323: west 90 px left, north-east 45 right, the waypoint east 90 right.
            Assert.Contains("text (321, 606) argb(255,255,255,255) scale 0.3: N", north);
            Assert.Contains("rect (233, 620) 5x5 argb(150,255,100,100)", north);
            Assert.Contains("rect (368, 620) 5x5 argb(150,255,100,100)", north);
            Assert.Contains("rect (413, 620) 5x5 argb(255,245,220,177)", north);
            string west = Session.After(output, "screen");
            // Turning to heading 90 shifts N right by 90 px, from 321 to 411. The western Balla
            // then lands on the centre at 323, and the cop, now 135 px right, falls off the strip.
            Assert.Contains("text (411, 606) argb(255,255,255,255) scale 0.3: N", west);
            Assert.Contains("rect (323, 620) 5x5 argb(150,255,100,100)", west);
            Assert.DoesNotContain("rect (368, 620)", west);
        }

        [Fact]
        public void HiredBodyguardShowsAGreenMarkerAfterTheTalk()
        {
            string output = Session.Run("tick", "ped Prisoner01SMY 0 3 0", "tick 2", "key Z", "tick 3",
                "mouse 600 968", "tick", "click", "tick 3", "key Z", "tick 5", "screen");
            Assert.Contains("is now a Bodyguard!", output);
            // The bodyguard is north of a player facing north, so its green marker sits at the
            // centre, 323.
            Assert.Contains("rect (323, 620) 5x5 argb(255,150,255,150)", Session.After(output, "screen"));
        }

        [Fact]
        public void HostileMarkerGoesWhenItsPedDies()
        {
            // The Balla north of the player gets a centre marker. The VATS shot then kills it, and
            // the marker must be gone from the last screen.
            string output = Session.Run("tick", "ped " + Balla + " 0 3 0", "tick 5", "screen", "key B", "tick 3",
                "click", "click", "key E", "tick 300", "screen");
            Assert.Contains("rect (323, 620) 5x5", Session.After(Upto(output, "key B"), "screen"));
            Assert.Contains("killed ped#2", output);
            Assert.DoesNotContain("5x5", Session.After(output, "screen"));
        }

        [Fact]
        public void CompassSettingsTurnOffStrangerAndWaypointMarkers()
        {
            string output = Session.RunWithSettings(new[] { "Compass.markerStrangers=false", "Compass.markerWaypoint=false" },
                "tick", "ped " + Balla + " -5 0 0", "waypoint 100 0", "tick 5", "screen");
            string screen = Session.After(output, "screen");
            Assert.Contains(": N", screen);
            // The N letter is still drawn, but no 5x5 marker is left for the stranger or the
            // waypoint.
            Assert.DoesNotContain("5x5", screen);
        }
    }
}
