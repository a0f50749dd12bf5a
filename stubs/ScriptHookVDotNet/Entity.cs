// Stand-in for the game's scripting API (not the real library): entities of the in-memory world.
using System;
using GTA.Math;
using GTA.StandIn;

namespace GTA
{
    public struct Model
    {
        public Model(int hash)
        {
            Hash = hash;
        }

        public Model(PedHash hash)
        {
            Hash = unchecked((int)hash);
        }

        public int Hash { get; }

        public bool IsCar { get { return GameWorld.KindOf(Hash) == ModelKind.Car; } }
        public bool IsBike { get { return GameWorld.KindOf(Hash) == ModelKind.Bike; } }
        public bool IsBicycle { get { return GameWorld.KindOf(Hash) == ModelKind.Bicycle; } }
        public bool IsQuadbike { get { return GameWorld.KindOf(Hash) == ModelKind.Quadbike; } }
        public bool IsBoat { get { return GameWorld.KindOf(Hash) == ModelKind.Boat; } }
        public bool IsHelicopter { get { return GameWorld.KindOf(Hash) == ModelKind.Helicopter; } }
        public bool IsPlane { get { return GameWorld.KindOf(Hash) == ModelKind.Plane; } }
        public bool IsTrain { get { return GameWorld.KindOf(Hash) == ModelKind.Train; } }

        /// <summary>Width (X), length (Y) and height (Z) of the model's box.</summary>
        public Vector3 GetDimensions()
        {
            return GameWorld.Dimensions(Hash);
        }

        public override int GetHashCode()
        {
            return Hash;
        }

        public override bool Equals(object obj)
        {
            return obj is Model && ((Model)obj).Hash == Hash;
        }

        public static implicit operator Model(int hash)
        {
            return new Model(hash);
        }

        public static implicit operator Model(VehicleHash hash)
        {
            return new Model(unchecked((int)hash));
        }
    }

    /// <summary>
    /// Something in the world. Position is the bottom centre of the model's box; heading 0 faces
    /// +Y and grows anticlockwise, so the forward vector is (-sin h, cos h, 0).
    /// </summary>
    public abstract class Entity
    {
        Vector3 position;
        float heading;
        float pitch;
        float roll;
        int health;
        bool dead;
        internal Entity attachedTo;
        internal Vector3 attachOffset;

        internal Entity(int handle, Model model, Vector3 position, float heading)
        {
            Handle = handle;
            Model = model;
            this.position = position;
            Heading = heading;
            // v2's Health is the game's value less 100, so a full ped (200 in the game) has 100.
            MaxHealth = this is Ped ? 100 : this is Vehicle ? 1000 : 100;
            health = MaxHealth;
            Alpha = 255;
            IsVisible = true;
            ModelKind kind = GameWorld.KindOf(model.Hash);
            HasGravity = kind != ModelKind.Plane && kind != ModelKind.Helicopter;
        }

        public int Handle { get; }
        public Model Model { get; }

        public Vector3 Position
        {
            get { return attachedTo != null ? attachedTo.GetOffsetInWorldCoords(attachOffset) : position; }
            set { position = value; }
        }

        public float Heading
        {
            get { return attachedTo != null ? attachedTo.Heading : heading; }
            set { heading = ((value % 360f) + 360f) % 360f; }
        }

        /// <summary>Pitch (X), roll (Y) and heading (Z), in degrees.</summary>
        public Vector3 Rotation
        {
            get { return new Vector3(pitch, roll, Heading); }
            set
            {
                pitch = value.X;
                roll = value.Y;
                Heading = value.Z;
            }
        }

        public Vector3 Velocity { get; set; }

        public Vector3 ForwardVector
        {
            get
            {
                double h = Heading * System.Math.PI / 180.0;
                return new Vector3((float)-System.Math.Sin(h), (float)System.Math.Cos(h), 0f);
            }
        }

        public int Health
        {
            get { return health; }
            internal set
            {
                health = System.Math.Max(0, value);
                if (health == 0)
                {
                    Die();
                }
            }
        }

        public int MaxHealth { get; }
        public bool IsDead { get { return dead; } }
        public bool IsAlive { get { return !dead && Exists(); } }
        public int Alpha { get; set; }
        public bool IsVisible { get; internal set; }
        public bool IsPersistent { get; set; }
        public bool FreezePosition { get; set; }
        public bool IsInvincible { get; set; }
        public bool HasGravity { get; set; }

        /// <summary>
        /// This measures from one flat ground height that every position shares, where the game
        /// measures from the terrain under the entity.
        /// </summary>
        public float HeightAboveGround
        {
            get { return Position.Z - Geometry.GroundHeight; }
        }

        /// <summary>
        /// True when the entity's centre is off the rendering camera's screen, or something stands
        /// between the camera and it.
        /// </summary>
        public bool IsOccluded
        {
            get
            {
                Vector3 centre = Geometry.Centre(this);
                float x;
                float y;
                if (!Geometry.WorldToScreen(centre, out x, out y))
                {
                    return true;
                }
                return Geometry.Blocked(Geometry.ViewPosition(), centre, this, null);
            }
        }

        public void ResetAlpha()
        {
            Alpha = 255;
        }

        public void MarkAsNoLongerNeeded()
        {
            IsPersistent = false;
        }

        public virtual bool Exists()
        {
            return GameWorld.entities.Contains(this);
        }

        public virtual void Delete()
        {
            if (!GameWorld.entities.Remove(this))
            {
                return;
            }
            OnDelete();
            GameWorld.Record("deleted " + GameWorld.Name(this));
        }

        internal virtual void OnDelete()
        {
        }

        public Vector3 GetOffsetInWorldCoords(Vector3 offset)
        {
            double h = Heading * System.Math.PI / 180.0;
            float sin = (float)System.Math.Sin(h);
            float cos = (float)System.Math.Cos(h);
            Vector3 right = new Vector3(cos, sin, 0f);
            Vector3 forward = new Vector3(-sin, cos, 0f);
            return Position + right * offset.X + forward * offset.Y + new Vector3(0f, 0f, offset.Z);
        }

        /// <summary>Pushes the entity: the force is added to its velocity, unless it is frozen.</summary>
        public void ApplyForce(Vector3 direction)
        {
            // In the game the force goes through the physics engine, with mass and collisions.
            // Here the vector is added unchanged, so a push of (0, 10, 0) adds exactly 10 to a
            // free entity's Y velocity.
            if (!FreezePosition && attachedTo == null)
            {
                Velocity = Velocity + direction;
            }
        }

        /// <summary>A push given in the entity's own frame (X right, Y forward, Z up).</summary>
        public void ApplyForceRelative(Vector3 direction)
        {
            ApplyForce(GetOffsetInWorldCoords(direction) - Position);
        }

        internal void Damage(int amount)
        {
            if (dead || IsInvincible || amount <= 0)
            {
                return;
            }
            Health = health - amount;
        }

        void Die()
        {
            if (dead)
            {
                return;
            }
            dead = true;
            OnDeath();
            GameWorld.Record("killed " + GameWorld.Name(this));
        }

        internal virtual void OnDeath()
        {
        }

        /// <summary>One frame of the entity's own task and of its motion under velocity and gravity.</summary>
        internal virtual void Step(float timeScale)
        {
            if (attachedTo != null || FreezePosition)
            {
                return;
            }
            float dt = GameWorld.FrameTimeMs / 1000f * timeScale;
            Vector3 v = Velocity;
            bool airborne = position.Z > Geometry.GroundHeight;
            if (!airborne && v.X == 0f && v.Y == 0f && v.Z <= 0f)
            {
                if (position.Z < Geometry.GroundHeight)
                {
                    position.Z = Geometry.GroundHeight;
                }
                Velocity = Vector3.Zero;
                return;
            }
            if (HasGravity)
            {
                v.Z -= 9.8f * dt;
            }
            position = position + v * dt;
            if (position.Z <= Geometry.GroundHeight && v.Z <= 0f)
            {
                // On the ground it rests and slides to a stop.
                position.Z = Geometry.GroundHeight;
                v.Z = 0f;
                float friction = (float)System.Math.Pow(0.5, timeScale);
                v.X *= friction;
                v.Y *= friction;
                if (System.Math.Abs(v.X) < 0.05f && System.Math.Abs(v.Y) < 0.05f)
                {
                    v.X = 0f;
                    v.Y = 0f;
                }
            }
            Velocity = v;
        }
    }

    public sealed class Prop : Entity
    {
        internal Ped holder;

        internal Prop(int handle, Model model, Vector3 position, float heading)
            : base(handle, model, position, heading)
        {
        }

        /// <summary>Set when an explosion has hit the prop.</summary>
        internal bool Broken { get; set; }

        public override bool Exists()
        {
            if (holder != null)
            {
                return holder.Exists() && holder.Weapons.HeldObject == this;
            }
            return base.Exists();
        }

        /// <summary>Deleting a held weapon object takes the weapon from the ped's hands.</summary>
        public override void Delete()
        {
            if (holder != null)
            {
                holder.Weapons.DropCurrent();
                return;
            }
            base.Delete();
        }
    }

    public sealed class Vehicle : Entity
    {
        internal readonly Ped[] seats;

        internal Vehicle(int handle, Model model, Vector3 position, float heading)
            : base(handle, model, position, heading)
        {
            seats = new Ped[PassengerSeats + 1];
            // The plate is fixed from the handle, for example FOSA0042 for handle 42, and has no
            // setter. The library's NumberPlate can be set.
            NumberPlate = "FOSA" + handle.ToString("D4", System.Globalization.CultureInfo.InvariantCulture);
        }

        public string NumberPlate { get; }

        public int PassengerSeats
        {
            get
            {
                // The seat count here comes from the model's kind, while in the game each vehicle
                // model has its own count. So every car, boat or helicopter gets three passenger
                // seats.
                switch (GameWorld.KindOf(Model.Hash))
                {
                    case ModelKind.Bicycle:
                    case ModelKind.Train:
                        return 0;
                    case ModelKind.Bike:
                    case ModelKind.Quadbike:
                    case ModelKind.Plane:
                        return 1;
                    default:
                        return 3;
                }
            }
        }

        /// <summary>
        /// Metres per second it covered in the last frame, or its velocity's size. Setting it
        /// sends the vehicle forward at that speed.
        /// </summary>
        public float Speed
        {
            get
            {
                Vector3 v = Velocity;
                float fromVelocity = (float)System.Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
                // The library reports the game's current speed. This stub returns the larger of
                // last frame's speed and the velocity's length, so a vehicle with zero velocity
                // and a LastSpeed of 12 still reads 12.
                return System.Math.Max(LastSpeed, fromVelocity);
            }
            set
            {
                Velocity = ForwardVector * value;
            }
        }

        internal float LastSpeed { get; set; }

        public Ped GetPedOnSeat(VehicleSeat seat)
        {
            int index = (int)seat + 1;
            if (index < 0 || index >= seats.Length)
            {
                return null;
            }
            return seats[index];
        }

        /// <summary>Blows the vehicle up: an explosion at it, and everyone inside dies.</summary>
        public void Explode()
        {
            if (IsDead || !Exists())
            {
                return;
            }
            foreach (Ped ped in seats)
            {
                if (ped != null)
                {
                    ped.Kill();
                }
            }
            Health = 0;
            Geometry.Explode(Position, "Vehicle", 1f, true, false, 1f);
        }

        internal int FreeSeat(VehicleSeat wanted)
        {
            if (wanted != VehicleSeat.Any)
            {
                int index = (int)wanted + 1;
                return index >= 0 && index < seats.Length && seats[index] == null ? index : -1;
            }
            return Array.IndexOf(seats, null);
        }

        internal override void OnDelete()
        {
            for (int i = 0; i < seats.Length; i++)
            {
                if (seats[i] != null)
                {
                    seats[i].LeaveVehicleNow();
                }
            }
        }
    }
}
