/*
 * Names radial switch states, with None as the zero default.
 */
namespace Zalnovel
{
    public enum RadialSwitch
    {
        None,
        Actions,
        Diplomacy,
        Third
    }
}
