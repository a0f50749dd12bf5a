/*
 * Names two axes, X and Z, so X is the default value.
 */
namespace Zalnovel
{
    public enum MenuAxis
    {
        X,
        Z
    }
}
