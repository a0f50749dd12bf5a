/*
 * Enumerates explosion kinds, from grenades and vehicles to gas, barrels and bird crap.
 */
namespace Zalnovel
{
    public enum ExplosionTypes
    {
        /// <summary>
        /// No values are given explicitly, so members number from 0 in declaration order:
        /// EXPLOSION_GRENADE is 0 and EXPLOSION_BIRD_CRAP is 35. Inserting or reordering a member
        /// shifts the number of every member after it.
        /// </summary>
        EXPLOSION_GRENADE,
        EXPLOSION_GRENADELAUNCHER,
        EXPLOSION_STICKYBOMB,
        EXPLOSION_MOLOTOV,
        EXPLOSION_ROCKET,
        EXPLOSION_TANKSHELL,
        EXPLOSION_HI_OCTANE,
        EXPLOSION_CAR,
        EXPLOSION_PLANE,
        EXPLOSION_PETROL_PUMP,
        EXPLOSION_BIKE,
        EXPLOSION_DIR_STEAM,
        EXPLOSION_DIR_FLAME,
        EXPLOSION_DIR_WATER_HYDRANT,
        EXPLOSION_DIR_GAS_CANISTER,
        EXPLOSION_BOAT,
        EXPLOSION_SHIP_DESTROY,
        EXPLOSION_TRUCK,
        EXPLOSION_BULLET,
        EXPLOSION_SMOKEGRENADELAUNCHER,
        EXPLOSION_SMOKEGRENADE,
        EXPLOSION_BZGAS,
        EXPLOSION_FLARE,
        EXPLOSION_GAS_CANISTER,
        EXPLOSION_EXTINGUISHER,
        EXPLOSION_PROGRAMMABLEAR,
        EXPLOSION_TRAIN,
        EXPLOSION_BARREL,
        EXPLOSION_PROPANE,
        EXPLOSION_BLIMP,
        EXPLOSION_DIR_FLAME_EXPLODE,
        EXPLOSION_TANKER,
        EXPLOSION_PLANE_ROCKET,
        EXPLOSION_VEHICLE_BULLET,
        EXPLOSION_GAS_TANK,
        EXPLOSION_BIRD_CRAP
    };
}
