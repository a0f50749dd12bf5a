/*
 * Maps four relative directions to the angles 0, 90, 180 and 270.
 */
using GTA;

namespace Zalnovel
{
    public enum Direction
    {
        Front = 0,
        Right = 90,
        Back = 180,
        Left = 270
    }
}
