// Stand-in for the game's scripting API (not the real library): peds, the player and weapons.
using System.Collections.Generic;
using GTA.Math;
using GTA.StandIn;

namespace GTA
{
    public sealed class Ped : Entity
    {
        int money;
        int group;
        int ragdollUntil = -1;
        int reloadUntil = -1;
        internal int lastShotFrame = -1;
        internal string moveMode;
        internal Vehicle vehicle;

        internal Ped(int handle, Model model, Vector3 position, float heading)
            : base(handle, model, position, heading)
        {
            Task = new Tasks(this);
            Weapons = new WeaponCollection(this);
        }

        public Tasks Task { get; }
        public WeaponCollection Weapons { get; }
        public bool BlockPermanentEvents { get; set; }

        /// <summary>Sneaking (stealth movement), toggled by the player's crouch key.</summary>
        internal bool Sneaking { get; set; }

        /// <summary>From the model name's sex letter (e.g. "...SFY" is female).</summary>
        public Gender Gender
        {
            // Unlike the real library, which asks the game for the ped's sex, this stub reads the
            // model name: only a name ending in an upper-case letter, then 'F', then an upper-case
            // letter counts as female, so "Player" and names that are plain numbers give Male.
            get
            {
                string name = GameWorld.ModelName(Model.Hash);
                int n = name.Length;
                bool female = n >= 3 && char.IsUpper(name[n - 3]) && name[n - 2] == 'F' && char.IsUpper(name[n - 1]);
                return female ? Gender.Female : Gender.Male;
            }
        }

        public bool IsHuman { get { return GameWorld.KindOf(Model.Hash) == ModelKind.Human; } }
        public bool IsPlayer { get { return this == GameWorld.Player.Character; } }

        public int Money
        {
            get { return money; }
            set
            {
                if (value != money)
                {
                    GameWorld.Record("money " + GameWorld.Name(this) + ": " + money + " -> " + value);
                }
                money = value;
            }
        }

        public int RelationshipGroup
        {
            get { return group; }
            set
            {
                if (value != group && group != 0)
                {
                    GameWorld.Record("group " + GameWorld.Name(this) + ": " + GameWorld.GroupName(group) + " -> " + GameWorld.GroupName(value));
                }
                group = value;
            }
        }

        public Vehicle CurrentVehicle { get { return vehicle; } }

        public bool IsInVehicle()
        {
            return vehicle != null;
        }

        public bool IsInVehicle(Vehicle vehicle)
        {
            return vehicle != null && this.vehicle == vehicle;
        }

        public bool IsSittingInVehicle()
        {
            return vehicle != null && !Task.Is(TaskKind.LeaveVehicle);
        }

        public bool IsSittingInVehicle(Vehicle vehicle)
        {
            return IsSittingInVehicle() && this.vehicle == vehicle;
        }

        public bool IsGettingIntoAVehicle { get { return Task.Is(TaskKind.EnterVehicle); } }
        public bool IsInCombat { get { return IsAlive && Task.Is(TaskKind.Fight); } }
        public bool IsReloading { get { return IsAlive && GameWorld.GameTime < reloadUntil; } }
        public bool IsRagdoll { get { return IsAlive && GameWorld.GameTime < ragdollUntil; } }
        public bool IsProne { get { return IsDead || IsRagdoll; } }
        public bool IsUpright { get { return IsAlive && !IsRagdoll; } }
        public bool IsWalking { get { return IsAlive && moveMode == "walk"; } }
        public bool IsRunning { get { return IsAlive && moveMode == "run"; } }
        /// <summary>
        /// The real property asks the game; here a live ped is stopped only when its walk or run
        /// mode was cleared by this step's Step call, with nothing setting it again, and its
        /// velocity is below 0.1.
        /// </summary>
        public bool IsStopped { get { return IsAlive && moveMode == null && Velocity.DistanceTo(Vector3.Zero) < 0.1f; } }
        public bool IsShooting { get { return IsAlive && lastShotFrame == GameWorld.FrameCount; } }

        public void SetIntoVehicle(Vehicle vehicle, VehicleSeat seat)
        {
            int index = vehicle.FreeSeat(seat);
            if (index < 0)
            {
                return;
            }
            Seat(vehicle, index);
        }

        public void Kill()
        {
            Health = 0;
        }

        /// <summary>Where a bone is, from the ped's box: the head at the top, hands at the sides.</summary>
        public Vector3 GetBoneCoord(Bone bone)
        {
            // The real method reads the bone from the ped's skeleton in the game; this stub puts
            // each bone at a fixed offset scaled by the model box height. For example, a standing
            // human with height 1.8 has its head 0.93 × 1.8 = 1.674 above its origin.
            float h = GameWorld.Dimensions(Model.Hash).Z;
            if (IsDead)
            {
                // A corpse lies on its back along its heading, head forward.
                switch (bone)
                {
                    case Bone.IK_Head: return GetOffsetInWorldCoords(new Vector3(0f, 0.45f * h, 0.15f));
                    case Bone.IK_L_Hand: return GetOffsetInWorldCoords(new Vector3(-0.35f, 0.05f * h, 0.1f));
                    case Bone.IK_R_Hand: return GetOffsetInWorldCoords(new Vector3(0.35f, 0.05f * h, 0.1f));
                    case Bone.IK_L_Foot: return GetOffsetInWorldCoords(new Vector3(-0.12f, -0.45f * h, 0.1f));
                    case Bone.IK_R_Foot: return GetOffsetInWorldCoords(new Vector3(0.12f, -0.45f * h, 0.1f));
                    default: return GetOffsetInWorldCoords(new Vector3(0f, 0f, 0.15f));
                }
            }
            switch (bone)
            {
                case Bone.IK_Head: return GetOffsetInWorldCoords(new Vector3(0f, 0f, 0.93f * h));
                case Bone.IK_L_Hand: return GetOffsetInWorldCoords(new Vector3(-0.3f, 0.1f, 0.45f * h));
                case Bone.IK_R_Hand: return GetOffsetInWorldCoords(new Vector3(0.3f, 0.1f, 0.45f * h));
                case Bone.IK_L_Foot: return GetOffsetInWorldCoords(new Vector3(-0.12f, 0f, 0.04f * h));
                case Bone.IK_R_Foot: return GetOffsetInWorldCoords(new Vector3(0.12f, 0f, 0.04f * h));
                default: return GetOffsetInWorldCoords(new Vector3(0f, 0f, 0.55f * h));
            }
        }

        internal void Ragdoll(int milliseconds)
        {
            if (IsAlive)
            {
                ragdollUntil = GameWorld.GameTime + milliseconds;
            }
        }

        internal void Reload(int milliseconds)
        {
            reloadUntil = GameWorld.GameTime + milliseconds;
        }

        internal void Seat(Vehicle vehicle, int index)
        {
            if (this.vehicle != null)
            {
                LeaveVehicleNow();
            }
            this.vehicle = vehicle;
            vehicle.seats[index] = this;
            attachedTo = vehicle;
            // Driver front left, passenger front right, the rest behind.
            float side = index % 2 == 0 ? -0.4f : 0.4f;
            float along = index < 2 ? 0.3f : -0.8f;
            attachOffset = new Vector3(side, along, 0.4f);
            Velocity = Vector3.Zero;
        }

        /// <summary>Steps out to the vehicle's left side.</summary>
        internal void LeaveVehicleNow()
        {
            if (vehicle == null)
            {
                return;
            }
            Vehicle left = vehicle;
            Vector3 outside = left.GetOffsetInWorldCoords(new Vector3(-(GameWorld.Dimensions(left.Model.Hash).X / 2f + 0.8f), 0f, 0f));
            int index = System.Array.IndexOf(left.seats, this);
            if (index >= 0)
            {
                left.seats[index] = null;
            }
            attachedTo = null;
            vehicle = null;
            Position = new Vector3(outside.X, outside.Y, Geometry.GroundHeight);
            Heading = left.Heading;
        }

        internal override void OnDeath()
        {
            Task.ClearAll();
        }

        internal override void OnDelete()
        {
            LeaveVehicleNow();
        }

        internal override void Step(float timeScale)
        {
            moveMode = null;
            if (IsAlive)
            {
                Task.Step(timeScale);
            }
            base.Step(timeScale);
        }
    }

    public sealed class Player
    {
        int money = 500;
        int wantedLevel;

        internal Player(Ped character)
        {
            Character = character;
            CanControlCharacter = true;
        }

        public Ped Character { get; }
        public bool CanControlCharacter { get; set; }
        public bool IsAlive { get { return Character.IsAlive; } }

        /// <summary>Aiming while the aim control is held and the player has control.</summary>
        public bool IsAiming { get { return CanControlCharacter && IsAlive && Input.IsPressed(Control.Aim); } }

        /// <summary>
        /// In this stub, money is a plain field that starts at 500, while the real property reads
        /// the player character's cash from the game's stats.
        /// </summary>
        public int Money
        {
            get { return money; }
            set
            {
                if (value != money)
                {
                    GameWorld.Record("money player: " + money + " -> " + value);
                }
                money = value;
            }
        }

        public int WantedLevel
        {
            get { return wantedLevel; }
            set
            {
                int level = System.Math.Max(0, System.Math.Min(5, value));
                if (level != wantedLevel)
                {
                    GameWorld.Record("wanted level: " + wantedLevel + " -> " + level);
                }
                wantedLevel = level;
            }
        }
    }

    public sealed class Weapon
    {
        internal Weapon(WeaponHash hash)
        {
            Hash = hash;
        }

        public WeaponHash Hash { get; }

        /// <summary>All rounds carried, those in the clip included.</summary>
        public int Ammo { get; internal set; }
        public int AmmoInClip { get; internal set; }

        public int MaxAmmoInClip
        {
            get
            {
                // The real property asks the game for the clip size, while this stub uses a fixed
                // table, so any weapon not listed here, thrown ones included, gets a clip of 1.
                switch (Hash)
                {
                    case WeaponHash.Unarmed:
                        return 0;
                    case WeaponHash.Pistol:
                    case WeaponHash.CombatPistol:
                        return 12;
                    case WeaponHash.MicroSMG:
                        return 16;
                    case WeaponHash.PumpShotgun:
                    case WeaponHash.SawnOffShotgun:
                    case WeaponHash.MarksmanRifle:
                        return 8;
                    case WeaponHash.SniperRifle:
                        return 10;
                    case WeaponHash.HeavySniper:
                        return 6;
                    case WeaponHash.AssaultRifle:
                    case WeaponHash.BullpupRifle:
                        return 30;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>Health one bullet takes from a body (a head shot kills).</summary>
        internal int Damage
        {
            get
            {
                switch (Hash)
                {
                    case WeaponHash.PumpShotgun:
                    case WeaponHash.SawnOffShotgun:
                        return 60;
                    case WeaponHash.SniperRifle:
                    case WeaponHash.HeavySniper:
                    case WeaponHash.MarksmanRifle:
                        return 100;
                    case WeaponHash.AssaultRifle:
                    case WeaponHash.BullpupRifle:
                        return 30;
                    case WeaponHash.MicroSMG:
                        return 20;
                    default:
                        return 25;
                }
            }
        }

        internal bool IsThrown
        {
            get
            {
                switch (Hash)
                {
                    case WeaponHash.Grenade:
                    case WeaponHash.StickyBomb:
                    case WeaponHash.ProximityMine:
                    case WeaponHash.PipeBomb:
                    case WeaponHash.Molotov:
                        return true;
                    default:
                        return false;
                }
            }
        }
    }

    public sealed class WeaponCollection
    {
        readonly Ped owner;
        readonly Dictionary<WeaponHash, Weapon> weapons = new Dictionary<WeaponHash, Weapon>();
        Weapon current;
        Prop heldObject;

        internal WeaponCollection(Ped owner)
        {
            this.owner = owner;
            current = new Weapon(WeaponHash.Unarmed);
            weapons[WeaponHash.Unarmed] = current;
        }

        public Weapon Current { get { return current; } }

        /// <summary>The carried weapon of that kind, or an empty one when it is not carried.</summary>
        public Weapon this[WeaponHash hash]
        {
            get
            {
                Weapon weapon;
                return weapons.TryGetValue(hash, out weapon) ? weapon : new Weapon(hash);
            }
        }

        /// <summary>The object in the ped's right hand, or null when unarmed.</summary>
        public Prop CurrentWeaponObject
        {
            get
            {
                if (current.Hash == WeaponHash.Unarmed)
                {
                    return null;
                }
                if (heldObject == null || heldObject.Model.Hash != unchecked((int)current.Hash))
                {
                    heldObject = new Prop(GameWorld.NewHandle(), new Model(unchecked((int)current.Hash)), owner.Position, owner.Heading);
                    heldObject.holder = owner;
                    heldObject.attachedTo = owner;
                    heldObject.attachOffset = new Vector3(0.3f, 0.2f, 0.45f * GameWorld.Dimensions(owner.Model.Hash).Z);
                }
                return heldObject;
            }
        }

        internal Prop HeldObject { get { return current.Hash == WeaponHash.Unarmed ? null : heldObject; } }

        public Weapon Give(WeaponHash hash, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            Weapon weapon;
            if (!weapons.TryGetValue(hash, out weapon))
            {
                weapon = new Weapon(hash);
                weapons[hash] = weapon;
            }
            weapon.Ammo += ammo;
            if (isAmmoLoaded || weapon.AmmoInClip == 0)
            {
                weapon.AmmoInClip = System.Math.Min(weapon.MaxAmmoInClip, weapon.Ammo);
            }
            if (equipNow)
            {
                current = weapon;
            }
            return weapon;
        }

        public bool Select(Weapon weapon)
        {
            Weapon carried;
            if (weapon == null || !weapons.TryGetValue(weapon.Hash, out carried))
            {
                return false;
            }
            current = carried;
            return true;
        }

        public void RemoveAll()
        {
            weapons.Clear();
            current = new Weapon(WeaponHash.Unarmed);
            weapons[WeaponHash.Unarmed] = current;
        }

        internal void DropCurrent()
        {
            if (current.Hash == WeaponHash.Unarmed)
            {
                return;
            }
            weapons.Remove(current.Hash);
            current = weapons[WeaponHash.Unarmed];
            heldObject = null;
        }

        /// <summary>
        /// Fires one round of the current weapon at a point: the ped nearest that point within a
        /// metre is hit (a head shot kills). An empty clip reloads from the ammo left.
        /// </summary>
        internal bool Fire(Vector3 target)
        {
            Weapon weapon = current;
            if (weapon.Hash == WeaponHash.Unarmed || weapon.AmmoInClip <= 0 || owner.IsReloading)
            {
                return false;
            }
            weapon.AmmoInClip--;
            weapon.Ammo--;
            owner.lastShotFrame = GameWorld.FrameCount;
            if (weapon.IsThrown)
            {
                Geometry.Explode(target, weapon.Hash.ToString(), 1f, true, false, 1f);
            }
            else
            {
                Bone bone;
                Ped hit = Geometry.NearestPed(target, 1f, owner, out bone);
                if (hit != null)
                {
                    int damage = bone == Bone.IK_Head ? hit.Health : weapon.Damage;
                    GameWorld.Record("shot " + GameWorld.Name(owner) + " -> " + GameWorld.Name(hit) + " " + bone + " " + damage);
                    hit.Damage(damage);
                }
            }
            if (weapon.AmmoInClip == 0 && weapon.Ammo > 0)
            {
                weapon.AmmoInClip = System.Math.Min(weapon.MaxAmmoInClip, weapon.Ammo);
                owner.Reload(1500);
            }
            return true;
        }
    }
}
