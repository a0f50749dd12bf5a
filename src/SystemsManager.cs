using GTA;

namespace Zalnovel
{
    public class SystemsManager
    {
        /// <summary>
        /// Entering is blocked while the radial choice is open or the player is in a vehicle. When
        /// already active, this exits instead.
        /// </summary>
        public static void TryEnterVATS()
        {
            if (!Core.VATS.Active && !Core.RadialController.Choosing)
            {
                if (!GTA.Game.Player.Character.IsInVehicle())
                {
                    Core.VATS.TryEnterVats();
                }
            }
            else if (Core.VATS.Active)
            {
                Core.VATS.ToggleActive(null, false);
            }
        }
        public static void Toggle()
        {
            Core.Pipboy.Toggle();
        }
    }
}
