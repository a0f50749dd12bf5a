/*
 * Names two weapon classes; Normal is zero and so the default.
 */
namespace Zalnovel
{
    public enum WeaponClass
    {
        Normal,
        Sniper
    }
}
