/*
 * Checks the Pipboy screen through typed host commands. It covers opening and closing, switching
 * pages and categories by keys and by clicks, scrolling long lore text, the data page lists, key
 * help read from fosa.ini, radio tuning and dropping carried items. Tests that print several
 * screens read them in order through Screens, and the others cut one block with Session.After.
 * Coordinates in the asserts are the host's 1280x720 drawing positions, for example the 53x53
 * page-tab texture at (768, 570) or (596, 570).
 */
using System;
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class PipboyTests
    {
        /// <summary>
        /// The prop spawns 2 units ahead, close enough for the Z that follows to pick it up.
        /// </summary>
        const string PizzaBox = "prop 1085274000 0 2 0";

        /// <summary>What each "screen" command printed, in order.</summary>
        static string[] Screens(string output)
        {
            // Each part after the first begins just after a screen command line. The first part
            // holds whatever came before the first screen and is skipped.
            string[] parts = output.Split(new[] { "> screen\n" }, StringSplitOptions.None);
            string[] screens = new string[parts.Length - 1];
            for (int i = 1; i < parts.Length; i++)
            {
                // The block ends at the next prompt. The last screen, with nothing after it, runs
                // to the end of the output.
                int end = parts[i].IndexOf("\n> ", StringComparison.Ordinal);
                screens[i - 1] = end < 0 ? parts[i] : parts[i].Substring(0, end);
            }
            return screens;
        }

        [Fact]
        public void TapOfTabOpensPipboyAndTabClosesIt()
        {
            // With the Pipboy open, the world dump must show time scale 0.2 and no player control,
            // and the full 1280x720 pipboy texture must be drawn.
            string open = Session.Run("tick", "key Tab", "tick", "world", "screen");
            Assert.Contains("time scale 0.2, wanted level 0, money 500, can control False", Session.After(open, "world"));
            string screen = Session.After(open, "screen");
            Assert.Contains("texture (0, 0) 1280x720: ", screen);
            Assert.Contains("fosaContent/pipboy/pipboy.png", screen);
            Assert.Contains("texture (768, 570) 53x53: ", screen);
            Assert.Contains("fosaContent/cursors/smallblue.png", screen);
            Assert.Contains("scale 0.5: Quests", screen);

            // A second Tab must restore time scale 1 and control, and remove the pipboy texture.
            string closed = Session.Run("tick", "key Tab", "tick", "key Tab", "tick", "world", "screen");
            Assert.Contains("time scale 1, wanted level 0, money 500, can control True", Session.After(closed, "world"));
            Assert.DoesNotContain("pipboy.png", Session.After(closed, "screen"));
        }

        [Fact]
        public void HeldTabDoesNotOpenPipboyButHOpensItAndRClosesIt()
        {
            // A 5-tick hold of Tab must leave time scale 1, so only a tap opens the Pipboy.
            Assert.Contains("time scale 1,", Session.After(Session.Run("tick", "hold Tab 5", "tick", "world"), "world"));

            // H opens the Pipboy like Tab does, and R must close it.
            string output = Session.Run("tick", "key H", "tick", "world", "key R", "tick", "screen");
            Assert.Contains("time scale 0.2,", Session.After(output, "world"));
            Assert.DoesNotContain("pipboy.png", Session.After(output, "screen"));
        }

        [Fact]
        public void NumberKeysSwitchPagesAndADWSMoveAlongCategoriesAndRowsFillingTheInfoPanel()
        {
            // After 1 and D, the stats page shows the Special list, and S moves the selection to
            // Perception. That row is drawn white in the list and orange as the centred title of
            // the info panel at (851, 160).
            string screen = Session.After(Session.Run("tick", "key Tab", "tick", "key 1", "key D", "key S", "tick", "screen"), "screen");
            Assert.Contains("texture (596, 570) 53x53: ", screen);
            Assert.Contains("text (564, 468) argb(255,255,255,255) scale 0.5: S.P.E.C.I.A.L.", screen);
            Assert.Contains("text (452, 191) argb(255,255,255,255) scale 0.5: Perception   ?", screen);
            Assert.Contains("text (851, 160) argb(255,255,153,51) scale 0.5 centered: Perception   ?", screen);
            Assert.Contains("centered: A high Perception grants a bonus to the\n", screen);
            Assert.Contains("centered: Explosives, Lockpick and Energy Weapons\n", screen);
            Assert.Contains("fosaContent/pipboy/artwork/special/1.png", screen);
            // The 542x378 rectangle must be printed before the centred Perception title.
            Assert.True(screen.IndexOf("rect (445, 120) 542x378") < screen.IndexOf("centered: Perception   ?"), screen);
        }

        [Fact]
        public void ClicksOnAPageTabAndACategorySwitchThem()
        {
            // On a 1920x1080 screen the tabs and the categories both take the cursor at 2/3.
            string output = Session.Run("tick", "key Tab", "tick", "mouse 900 870", "click", "tick", "mouse 1365 705", "click", "tick", "screen",
                "mouse 1185 870", "click", "tick", "screen");
            // At the 2/3 ratio, (900, 870) maps to (600, 580) near the stats tab, and (1365, 705)
            // maps to (910, 470). Cutting at the last mouse move keeps the screen showing
            // Reputation. (1185, 870) maps to (790, 580), near the tab at (768, 570).
            string stats = Session.After(output.Substring(0, output.LastIndexOf("> mouse 1185")), "screen");
            Assert.Contains("texture (596, 570) 53x53: ", stats);
            Assert.Contains("centered: Reputation", stats);
            Assert.Contains("scale 0.35: The Families", stats);
            Assert.Contains("texture (768, 570) 53x53: ", Session.After(output, "screen"));
            // After finds only the last click, which switches tabs and must not tune a station.
            Assert.DoesNotContain("radio station", Session.After(output, "click"));
        }

        [Fact]
        public void LongLoreEntryScrollsWithTheWheelAndAShortOneDoesNot()
        {
            // A selects the lore list, and S S moves down to a long entry. Each wheel notch shifts
            // its text 5 units: y is 285 after three ups and 290 after one down. W W moves back up
            // to a short entry whose text is expected at y 190 after a wheel up.
            string[] screens = Screens(Session.Run("tick", "key Tab", "tick", "key A", "key S", "key S", "tick", "wheel up", "wheel up", "wheel up", "tick", "screen",
                "wheel down", "tick", "screen", "key W", "key W", "tick", "wheel up", "tick", "screen"));
            Assert.Contains("text (851, 285) argb(255,255,255,255) scale 0.26 centered: Franklin attended Davis High School along", screens[0]);
            Assert.Contains("texture (790, 185) 115x100: ", screens[0]);
            Assert.Contains("text (851, 290) argb(255,255,255,255) scale 0.26 centered: Franklin attended Davis High School along", screens[1]);
            Assert.Contains("text (851, 190) argb(255,255,255,255) scale 0.26 centered: Scroll these 'stories' with either mousewheel", screens[2]);
        }

        [Fact]
        public void EachStatsCategoryShowsItsOwnList()
        {
            // Six presses of D after 1 step through all six stats categories, with one screen
            // printed after each.
            string[] screens = Screens(Session.Run("tick", "key Tab", "tick", "key 1",
                "key D", "tick", "screen", "key D", "tick", "screen", "key D", "tick", "screen",
                "key D", "tick", "screen", "key D", "tick", "screen", "key D", "tick", "screen"));
            string[][] expected =
            {
                new[] { "Special", "scale 0.5: Strength   ?" },
                new[] { "Skills", "scale 0.4: Barter ??" },
                new[] { "Perks", "scale 0.35: Abominable" },
                new[] { "General", "scale 0.35: Quests Completed             125" },
                new[] { "Reputation", "scale 0.35: The Families" },
                new[] { "Status", "centered: Under Construction" },
            };
            // Each screen must show its own title and row but not the next category's row. The
            // modulo makes the last check, for Status, look at Special's row.
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Contains("text (715, 125) argb(255,255,153,51) scale 0.8 centered: " + expected[i][0] + "\n", screens[i]);
                Assert.Contains(expected[i][1], screens[i]);
                Assert.DoesNotContain(expected[(i + 1) % expected.Length][1], screens[i]);
            }
            Assert.Contains("fosaContent/pipboy/artwork/stats/statusMain.png", screens[5]);
        }

        [Fact]
        public void DataPageShowsQuestsLoreRadioAndHelpWithTheIniKeys()
        {
            // Setting Keys.shout to K means the help must name K, not the X the other tests use to
            // shout.
            string[] screens = Screens(Session.RunWithSettings(new[] { "Keys.shout=K" }, "tick", "key Tab", "tick", "screen",
                "key A", "tick", "screen", "key A", "tick", "screen", "key A", "tick", "screen"));
            // The first screen, before any A, is the radio list, and it includes the Radio Off
            // row.
            Assert.Contains("scale 0.32: Los Santos Rock Radio", screens[0]);
            Assert.Contains("scale 0.32: Radio Off", screens[0]);
            Assert.Contains("scale 0.35: Franklin & Lamar: A Treasured History", screens[1]);
            Assert.Contains("scale 0.35: 'Traffic.  Traffic Never Changes.'", screens[2]);
            Assert.DoesNotContain("Franklin & Lamar", screens[2]);
            Assert.Contains("centered: Pipboy: [~y~Tab~s~]", screens[3]);
            Assert.Contains("centered: Shout: [~y~K~s~]", screens[3]);
            // Each help row is matched together with its newline, so the row must be exactly that
            // text.
            foreach (string row in new[] { "Controls", "What's next for FO:SA", "Support", "FAQ", "Known Issues" })
            {
                Assert.Contains("scale 0.35: " + row + "\n", screens[3]);
            }
        }

        [Fact]
        public void EOnAStationRowTunesIt()
        {
            // On the radio list, S and then E must turn the on-foot radio on and tune station 16.
            string output = Session.Run("tick", "key Tab", "tick", "key S", "key E", "tick");
            Assert.Contains("on-foot radio on\nradio station 16", Session.After(output, "key E"));
        }

        [Fact]
        public void ClickOnAStationTunesItsOwnNumberAndRadioOffTurnsTheOnFootRadioOff()
        {
            // The rows' click zones take the cursor at 2/3: (690, 537) is on Rebel Radio.
            string output = Session.Run("tick", "key Tab", "tick", "mouse 690 537", "click", "tick", "key W", "key E", "tick");
            // (690, 537) maps to (460, 358). The click must tune station 5, the row's own number.
            // W and then E on the row above, Radio Off, must switch the on-foot radio off.
            Assert.Contains("radio station 5", Session.After(output, "click"));
            Assert.Contains("on-foot radio off", Session.After(output, "key E"));
        }

        [Fact]
        public void LockedRadioStartsOnTheIniStationAndStoresTheTunedOne()
        {
            string output = Session.RunWithSettings(new[] { "Radio.lockRadio=true", "Radio.startupStation=5" },
                "tick", "key Tab", "tick 2", "key S", "key E", "tick 3");
            // After matches the whole command line, so "tick" finds only the bare first tick, not
            // "tick 2" or "tick 3". With the lock on, the ini's station 5 is set there. E does not
            // tune at once, and station 16 follows during the three later ticks.
            Assert.Contains("radio station 5", Session.After(output, "tick"));
            Assert.DoesNotContain("radio station", Session.After(output, "key E"));
            Assert.Contains("radio station 16", Session.After(output, "tick 3"));
        }

        [Fact]
        public void ItemsListCarriedPropsAndEDropsOneInFrontOfThePlayer()
        {
            // Two pizza boxes are picked up, so the items page shows a count of 2. S, W and E drop
            // one, leaving 1, and the dropped prop appears at (0, 1, 0), one unit ahead of the
            // player. A second E drops the last box.
            string output = Session.Run(PizzaBox, "tick", "key Z", "tick", PizzaBox, "tick", "key Z", "tick",
                "key Tab", "tick", "key 2", "tick", "screen", "key S", "key W", "key E", "tick", "screen", "key E", "tick", "screen");
            string[] screens = Screens(output);
            Assert.Contains("scale 0.35: 2 |    Pizza Box | Empty", screens[0]);
            Assert.Contains("scale 0.35: 1 |    Pizza Box | Empty", screens[1]);
            Assert.Contains("created prop#4 1085274000 at (0, 1, 0)", output);
            Assert.DoesNotContain("Pizza Box", screens[2]);
        }
    }
}
