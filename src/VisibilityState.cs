/*
 * Names visibility states numbered from HIDDEN at zero to DANGER at four.
 */
namespace Zalnovel
{
    public enum VisibilityState
    {
        HIDDEN,
        DETECTED,
        CAUTION,
        NEARBY_DANGER,
        DANGER
    }
}
