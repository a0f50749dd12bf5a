/*
 * Picks at random one of seven fixed firearms for an angered character to draw on the player,
 * using one Random that every call shares.
 */
using System;
using GTA;

namespace Zalnovel
{
    /// <summary>
    /// The weapon an angered character pulls on the player.
    /// </summary>
    public static class ChaosWeapon
    {
        private static readonly Random _random = new Random();

        private static readonly WeaponHash[] _weapons =
        {
            WeaponHash.Pistol,
            WeaponHash.CombatPistol,
            WeaponHash.MicroSMG,
            WeaponHash.AssaultRifle,
            WeaponHash.BullpupRifle,
            WeaponHash.PumpShotgun,
            WeaponHash.SawnOffShotgun
        };

        public static WeaponHash GetRandomWeapon()
        {
            // Next excludes its upper bound, so the index runs from 0 to Length - 1.
            return _weapons[_random.Next(0, _weapons.Length)];
        }
    }
}
