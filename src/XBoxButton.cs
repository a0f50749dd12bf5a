/*
 * Names controller buttons numbered from A at zero; None is last at sixteen.
 */
namespace Zalnovel
{
    public enum XBoxButton
    {
        A,B,X,Y,
        Select,
        Start,
        RB,LB,RS,LS,
        DU,DD,DR,DL,
        RT,LT,
        None
    }
}
