/*
 * Names prop kinds; None comes last, so Pickup is the zero default.
 */
namespace Zalnovel
{
    public enum PropType
    {
        Pickup,
        Interact,
        Drink,
        Container,
        SalvagableOnly,
        DecorativeOnly,
        RobcoTerminal,
        None
    }
}
