/*
 * Checks pickups, salvage, stealing within a ped's sight, the corpse and container loot windows,
 * and the debug-mode spawn and clear keys, all by driving the host through Session and matching
 * its printed text. Screens splits the output into the blocks that each screen command printed, in
 * order, and LootRows pulls the numbered item rows out of one such block. OpenItems is appended to
 * some command lists so that their final screen shows the Pipboy's items page.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class PickupLootDebugTests
    {
        static string[] LootRows(string screen)
        {
            // This matches text at scale 0.35 that begins with a count, a bar and four spaces. For
            // example, 'scale 0.35: 2 |    Pizza Box | Empty' yields '2 |    Pizza Box | Empty'.
            // The whole row is kept so that rows can be compared across screens.
            return Regex.Matches(screen, @"scale 0\.35: (\d+ \|    .*)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        static string[] Screens(string output)
        {
            // Splitting on the prompt leaves each command's text starting with the command line
            // itself, so blocks that begin with "screen" and a newline are the screen outputs in
            // print order.
            return output.Split(new[] { "\n> " }, System.StringSplitOptions.None).Where(b => b.StartsWith("screen\n")).ToArray();
        }

        /// <summary>
        /// Tab opens the Pipboy and 2 switches to the items page. The ticks between keys let the
        /// host act before the screen is printed.
        /// </summary>
        static readonly string[] OpenItems = { "key Tab", "tick 3", "key 2", "tick 3", "screen" };

        [Fact]
        public void PickupTakesPropSalvageGivesScrapsAndBrokenPropGivesSubtitle()
        {
            // The first two props are picked up at 3 units. The third, 9 units away, is shouted at
            // and then approached from (0, 6.3, 0). Z on it must print the refusal and leave
            // prop#4 in the world.
            string output = Session.Run(new[] {
                "tick", "prop 1085274000 0 3 0", "tick 3", "key Z", "tick",
                "prop 344662182 0 3 0", "tick 3", "key Z", "tick",
                "prop 1146109585 0 9 0", "tick", "key X", "tick 60", "player 0 6.3 0 0", "tick 3", "key Z", "tick", "world" }
                .Concat(OpenItems).ToArray());
            Assert.Contains("deleted prop#2 1085274000", output);
            Assert.Contains("deleted prop#3 344662182", output);
            // After finds the last Z, the one aimed at the third prop.
            Assert.Contains("Item cannot be picked up!", Session.After(output, "key Z"));
            Assert.Contains("prop#4 1146109585", Session.After(output, "world"));
            string items = Session.After(output, "screen");
            // The pizza box must appear once in the inventory, next to a Scraps row.
            Assert.Contains("1 |    Pizza Box | Empty", items);
            Assert.Contains("|    Scraps", items);
            Assert.DoesNotContain("Pisswasser", items);
        }

        [Fact]
        public void PickupSeenByPedWarnsSetsWantedLevelAndPedFlees()
        {
            // With the ped at (0, -10, 0) in view of the pickup at (0, 3, 0), the warning must
            // show for 2500 ms, the wanted level must go from 0 to 1, and the ped must flee.
            string output = Session.Run("tick", "ped Prisoner01SMY 0 -10 0", "prop 1085274000 0 3 0", "tick 3", "key Z", "tick", "world");
            string pickup = Session.After(output, "key Z");
            Assert.Contains("subtitle (2500 ms): ~r~WARNING~s~: You were caught stealing.", pickup);
            Assert.Contains("wanted level: 0 -> 1", pickup);
            Assert.Contains("task Flee player#1", Session.After(output, "world"));
        }

        [Fact]
        public void OnlyPedsThatSeeThePickupReactAndAKnownPersonTurnsEnemy()
        {
            // Here the ped stands at (0, 10, 0). The prop is still taken, but there is no warning
            // and the wanted level stays 0.
            string unseen = Session.Run("tick", "ped Prisoner01SMY 0 10 0", "prop 1085274000 0 3 0", "tick 3", "key Z", "tick", "world");
            Assert.Contains("deleted prop#3", unseen);
            Assert.DoesNotContain("caught stealing", unseen);
            Assert.Contains("wanted level 0", Session.After(unseen, "world"));

            // In debug mode, G spawns peds and the player stands at (0, 12, 0), heading 180, near
            // the prop at (0, 10, 0). The pickup must move the spawned ped#6 into gtafoEnemies.
            string known = Session.Run("down R", "tick", "up R", "tick", "key G", "tick",
                "player 0 12 0 180", "prop 1085274000 0 10 0", "tick 3", "key Z", "tick");
            Assert.Contains("group ped#6 Prisoner01SMY: gtafoAmbients -> gtafoEnemies", Session.After(known, "key Z"));
        }

        [Fact]
        public void CorpseLootWindowSelectsTakesAndCloses()
        {
            // Z on the dead ped opens the loot window. S moves to the second row, E takes it, and
            // the final Z must close the window.
            string output = Session.Run(new[] {
                "tick", "ped Prisoner01SMY 0 3 0 dead", "tick 3", "key Z", "tick 8", "screen",
                "key S", "tick", "key E", "tick 3", "screen", "key Z", "tick" }
                .Concat(OpenItems).ToArray());
            string[] screens = Screens(output);
            string[] loot = LootRows(screens[0]);
            Assert.Contains("centered: Loot", screens[0]);
            Assert.True(loot.Length >= 2, screens[0]);
            // second keeps the row from its first bar onward, dropping the count, so it can be
            // found as '1 |…' on the items page.
            string second = loot[1].Substring(loot[1].IndexOf('|'));
            Assert.DoesNotContain(loot[1], LootRows(screens[1]));
            // The rectangle must be printed before the scale 0.5 centred row text.
            Assert.True(screens[1].IndexOf("rect (445, 120) 542x378") < screens[1].IndexOf("scale 0.5 centered: 1 |"), screens[1]);
            Assert.DoesNotContain("centered: Loot", screens[2]);
            Assert.Contains("1 " + second, LootRows(screens[2]));
        }

        [Fact]
        public void ContainerLootTakesOnClickAndKeepsWorkingAfterLeftRight()
        {
            // The container opens a loot window, and the click at (690, 240) takes the top row. A
            // and D are pressed before E takes the new top row, and R must then close the window.
            string output = Session.Run("tick", "prop 525712796 0 3 0", "tick 3", "key Z", "tick 8", "screen",
                "mouse 690 240", "tick", "click", "tick 3", "screen",
                "key A", "tick", "key D", "tick", "key E", "tick 3", "screen", "key R", "tick", "screen");
            Assert.DoesNotContain("Init stopped:", output);
            string[] screens = Screens(output);
            string[] loot = LootRows(screens[0]);
            Assert.True(loot.Length >= 2, screens[0]);
            // Equal compares the sequences in order, so each take must remove exactly the top row
            // and leave the rest unchanged.
            Assert.Equal(loot.Skip(1), LootRows(screens[1]));
            Assert.Equal(loot.Skip(2), LootRows(screens[2]));
            Assert.DoesNotContain("centered: Loot", screens[3]);
        }

        [Fact]
        public void DebugModePanelSpawnsClearAndPropHash()
        {
            // Debug mode is on, and F5 hides its panel. R over the prop prints its hash. G spawns
            // five Prisoner01SMY, N spawns five Chop and T spawns one ped, and Shift+O kills them
            // all. Five AssaultRifle props must then be in the world.
            string output = Session.Run("down R", "tick", "up R", "tick", "screen", "key F5", "tick", "screen",
                "prop 1085274000 0 3 0", "tick 3", "key R", "tick", "key G", "tick", "key N", "tick", "key T", "tick",
                "key Shift+O", "tick", "world");
            string[] screens = Screens(output);
            Assert.Contains("PedDict size", screens[0]);
            Assert.DoesNotContain("PedDict size", screens[1]);
            Assert.Contains("notify: 1085274000", Session.After(output, "key R"));
            Assert.Equal(5, Regex.Matches(Session.After(output, "key G"), @"created ped#\d+ Prisoner01SMY").Count);
            Assert.Equal(5, Regex.Matches(Session.After(output, "key N"), @"created ped#\d+ Chop").Count);
            Assert.Equal(1, Regex.Matches(Session.After(output, "key T"), @"created ped#\d+ ").Count);
            // 11 is the 5 from G, plus the 5 from N, plus the 1 from T.
            Assert.Equal(11, Regex.Matches(Session.After(output, "key Shift+O"), @"killed ped#").Count);
            string world = Session.After(output, "world");
            Assert.Equal(11, Regex.Matches(world, @"ped#\d+ .* dead ").Count);
            Assert.Equal(5, Regex.Matches(world, @"prop#\d+ AssaultRifle").Count);
        }

        [Fact]
        public void DebugSpawnsAgainOnceTheSpawnedPedsAreDead()
        {
            // After reads the last G, pressed after Shift+O has killed the first five, and that G
            // must create five new peds.
            string output = Session.Run("down R", "tick", "up R", "tick", "key G", "tick", "key G", "tick", "key G", "tick", "key G", "tick",
                "key Shift+O", "tick", "key G", "tick");
            Assert.Equal(5, Regex.Matches(Session.After(output, "key G"), @"created ped#\d+ Prisoner01SMY").Count);
        }

        [Fact]
        public void DebugClearAfterOneSpawnedPedDiedDeletesTheRest()
        {
            // G spawns ped#2 to ped#6. After the move and X, ped#2 must be killed. O must then
            // delete the other four, ped#3 to ped#6, without stopping the script.
            string output = Session.Run("down R", "tick", "up R", "tick", "key G", "tick",
                "player 0 -5 0 0", "key X", "tick 3", "key O", "tick", "world");
            Assert.Contains("killed ped#2 Prisoner01SMY", Session.After(output, "key X"));
            Assert.DoesNotContain("Init stopped:", output);
            Assert.Equal(4, Regex.Matches(Session.After(output, "key O"), @"deleted ped#[3-6] ").Count);
            Assert.DoesNotContain("ped#6", Session.After(output, "world"));
        }
    }
}
