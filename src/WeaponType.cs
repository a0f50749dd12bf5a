/*
 * Sorts weapon hashes with three switch tests: thrown weapons, gas and smoke weapons, and
 * sniper-class rifles. Each test returns true only for the hashes it names, and false for every
 * other value. No hash appears in more than one set.
 */
using GTA;
using GTA.Native;

namespace Zalnovel
{
    /// <summary>
    /// Sorts weapon hashes into the classes the targeting mode treats apart.
    /// </summary>
    public static class WeaponType
    {
        /// <summary>
        /// Thrown weapons; the gas grenades are left to IsTearGas.
        /// </summary>
        public static bool IsProjectile(WeaponHash hash)
        {
            // A hash named in no case, such as Pistol, falls through to default and gives false.
            switch (hash)
            {
                case WeaponHash.Grenade:
                case WeaponHash.StickyBomb:
                case WeaponHash.ProximityMine:
                case WeaponHash.PipeBomb:
                case WeaponHash.Molotov:
                case WeaponHash.Flare:
                case WeaponHash.Ball:
                case WeaponHash.Snowball:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The grenade launcher's smoke round is the only launcher hash in this set, and it counts
        /// alongside both hand-thrown gases.
        /// </summary>
        public static bool IsTearGas(WeaponHash hash)
        {
            switch (hash)
            {
                case WeaponHash.SmokeGrenade:
                case WeaponHash.BZGas:
                case WeaponHash.GrenadeLauncherSmoke:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// MarksmanRifle counts as a sniper here, and any other rifle gives false.
        /// </summary>
        public static bool IsSniper(WeaponHash hash)
        {
            switch (hash)
            {
                case WeaponHash.SniperRifle:
                case WeaponHash.HeavySniper:
                case WeaponHash.MarksmanRifle:
                    return true;
                default:
                    return false;
            }
        }
    }
}
