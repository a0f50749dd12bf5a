/*
 * Names colors numbered from one, so zero matches no member here.
 */
namespace Zalnovel
{
    public enum RGB
    {
        Green = 1,
        Red,
        Yellow,
        Blue,
        Default
    }
}
