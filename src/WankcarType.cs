/*
 * Names two WankcarType values; Normal is zero and Taxi is one.
 */
namespace Zalnovel
{
    public enum WankcarType
    {
        Normal,
        Taxi
    }
}
