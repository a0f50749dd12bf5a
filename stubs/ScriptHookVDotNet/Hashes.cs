// Stand-in for the game's scripting API (not the real library): the model, weapon and small
// enums the mod names. Model hashes are FNV-1a of the member name, so they stay distinct.
namespace GTA
{
    public enum PedHash : uint
    {
        Chop = 2452180537u,
        Prisoner01SMY = 2246416989u,
    }

    public enum VehicleHash : uint
    {
        Crusader = 4262358730u,
    }

    public enum WeaponHash : uint
    {
        Unarmed = 3439502653u,
        Pistol = 302095958u,
        CombatPistol = 4000001642u,
        MicroSMG = 1982141592u,
        AssaultRifle = 3777931474u,
        BullpupRifle = 1707361345u,
        PumpShotgun = 2275040311u,
        SawnOffShotgun = 2561710337u,
        SniperRifle = 79721040u,
        HeavySniper = 3157522955u,
        MarksmanRifle = 1841308083u,
        Grenade = 3649624317u,
        StickyBomb = 4212153646u,
        ProximityMine = 1901812009u,
        PipeBomb = 1919016421u,
        Molotov = 1604148281u,
        Flare = 2525185847u,
        Ball = 881791844u,
        Snowball = 1426710787u,
        SmokeGrenade = 3599469548u,
        BZGas = 1556253370u,
        GrenadeLauncherSmoke = 1132737850u,
        PetrolCan = 2146245339u,
    }

    public enum Gender
    {
        Male,
        Female,
    }

    /// <summary>
    /// Bones a ped's limbs are found by. DialogueController points its camera at bone id 65068
    /// with a face-sized offset, so that id is the head here.
    /// </summary>
    public enum Bone
    {
        IK_Root = 1,
        IK_L_Hand = 2,
        IK_R_Hand = 3,
        IK_L_Foot = 4,
        IK_R_Foot = 5,
        IK_Head = 65068,
    }

    public enum VehicleSeat
    {
        Any = -2,
        Driver = -1,
        Passenger = 0,
    }

    public enum Relationship
    {
        Companion,
        Hate,
        Pedestrians,
    }

    public enum ExplosionType
    {
        Truck,
    }

    public enum ScreenEffect
    {
        SwitchShortNeutralIn,
        SwitchSceneNeutral,
        HeistCelebToast,
    }

    public enum CameraShake
    {
        RoadVibration,
    }

    /// <summary>
    /// What a ray may meet: 1 the ground, 2 vehicles, 4 peds (the mod passes 4 raw), 16 props.
    /// </summary>
    [System.Flags]
    public enum IntersectOptions
    {
        Everything = -1,
        Map = 1,
        Mission_Entities = 2,
        Objects = 16,
    }

    public enum BlipColor
    {
        White,
        Red,
        Green,
        Blue,
        Yellow,
    }

    public enum Font
    {
        ChaletLondon,
        ChaletComprimeCologne,
    }

    public enum HudComponent
    {
        WeaponIcon,
    }

    /// <summary>
    /// Game controls by number; the mod also passes these numbers raw to the control natives.
    /// </summary>
    public enum Control
    {
        LookUp = 1,
        LookUpOnly = 2,
        SniperZoomInAlternate = 3,
        LookDownOnly = 4,
        WeaponWheelPrev = 15,
        SkipCutscene = 18,
        CharacterWheel = 19,
        Attack = 24,
        Aim = 25,
        Phone = 27,
        SpecialAbility = 28,
        SpecialAbilitySecondary = 29,
        SelectWeapon = 37,
        SniperZoomInSecondary = 42,
        SniperZoomOutSecondary = 43,
        Cover = 44,
        Reload = 45,
        VehicleHeadlight = 74,
        FrontendRb = 206,
    }
}
