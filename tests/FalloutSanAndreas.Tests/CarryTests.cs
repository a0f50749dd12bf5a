/*
 * Picks up a prop spawned at (0, 3, 0) by holding E in scripted sessions. It then checks where and
 * how the world dump lists the prop after the player turns or drops it.
 */
using Xunit;

namespace FalloutSanAndreas.Tests
{
    public class CarryTests
    {
        const string PizzaBox = "prop 1085274000 0 3 0";

        [Fact]
        public void HeldGrabKeyCarriesPropAlongTheGroundRotatedAndFaded()
        {
            string output = Session.Run(PizzaBox, "tick 2", "hold E 5", "tick", "player 0 0 0 30", "tick 3", "key ]", "key Y", "tick", "world");
            // (-2, 3.46) is 4 units along heading 30: x = -4·sin 30 = -2 and y = 4·cos 30 ≈ 3.46.
            Assert.Contains("prop#2 1085274000 at (-2, 3.46, 0) heading 0 rotation (10, 0, 0) health 100/100 frozen alpha 25", Session.After(output, "world"));
        }

        [Fact]
        public void GrabKeyDropsPropAndShiftLeavesItFrozen()
        {
            string dropped = Session.After(Session.Run(PizzaBox, "tick 2", "hold E 5", "tick", "key E", "tick", "world"), "world");
            // The trailing newline proves that no frozen flag follows the health.
            Assert.Contains("prop#2 1085274000 at (0, 3, 0) heading 0 health 100/100\n", dropped);
            string frozen = Session.After(Session.Run(PizzaBox, "tick 2", "hold E 5", "tick", "key Shift+E", "tick", "world"), "world");
            Assert.Contains("prop#2 1085274000 at (0, 3, 0) heading 0 health 100/100 frozen\n", frozen);
        }
    }
}
