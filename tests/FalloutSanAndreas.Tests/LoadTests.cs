/*
 * Checks what loading the mod in the host prints: the intro line naming the Pipboy key, the
 * player's hate relationship toward gtafoEnemies, and the debug mode that holding R during the
 * first tick turns on.
 */
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LoadShowsIntroWithPipboyKeyAndSetsRelationships()
        {
            string output = Session.Run("tick", "world");
            Assert.Contains("started script Zalnovel.Init", output);
            Assert.Contains("press ~y~[Tab]~s~", output);
            Assert.Contains("relationship Player -> gtafoEnemies: Hate", output);
            Assert.DoesNotContain("invincible", Session.After(output, "world"));
        }

        [Fact]
        public void PipboyKeyChangedInIniIsNamedAndOpensPipboy()
        {
            // The P setting must change both the key named in the intro and the key that opens the
            // Pipboy. "time scale 0" also matches the 0.2 that the Pipboy tests expect.
            string output = Session.RunWithSettings(new[] { "Keys.pipboyToggle=P" }, "tick", "key P", "tick", "world");
            Assert.Contains("press ~y~[P]~s~", output);
            Assert.Contains("time scale 0", Session.After(output, "world"));
        }

        [Fact]
        public void HoldingReloadWhileLoadingTurnsOnDebugMode()
        {
            // Pressing R down before the first tick and releasing it after holds reload while the
            // script loads.
            string output = Session.Run("down R", "tick", "up R", "tick", "world", "screen");
            Assert.Contains("invincible", Session.After(output, "world"));
            Assert.Contains("PedDict size", Session.After(output, "screen"));
        }
    }
}
