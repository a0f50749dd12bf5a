/*
 * Names five string colors numbered from zero, unlike RGB starting at one.
 */
namespace Zalnovel
{
    public enum StringColor
    {
        Yellow,
        Blue,
        Red,
        Green,
        White
    }
}
