/*
 * Enumerates three combat states: fighting, out of combat and normal.
 */
namespace Zalnovel
{
    public enum CombatModifier
    {
        Fighting,
        OutOfCombat,
        Normal
    }
}
