/*
 * Lists three audio kinds: a small victory, a big defeat and a big victory.
 */
namespace Zalnovel
{
    public enum AudioType
    {
        SmallVictory,
        BigDefeat,
        BigVictory,
    }
}
