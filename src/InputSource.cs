/*
 * Names the two input sources that Core chooses between on every tick: controller, or keyboard and
 * mouse.
 */
using GTA;

namespace Zalnovel
{
    public enum InputSource
    {
        Controller,
        KeyboardMouse
    }
}
