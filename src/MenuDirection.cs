/*
 * Names four directions, numbered Up, Left, Down, Right from zero.
 */
namespace Zalnovel
{
    public enum MenuDirection
    {
        Up,
        Left,
        Down,
        Right
    }
}
