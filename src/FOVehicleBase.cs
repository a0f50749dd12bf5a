using GTA;
using GTA.Native;
using GTA.Math;

using static FalloutSanAndreas.Factories.Factory;

using Control = GTA.Control;

namespace Zalnovel {
    /// <summary>
    /// A fallout vehicle without any functions
    /// for advanced features of a fallout vehicle
    /// which require jerks inside it, see FOVehicle.cs.
    /// </summary>
    public abstract class FOVehicleBase : EntityBase {
        /// <summary>
        /// The convoy membership, if any. This base holds the game Vehicle, flavour and convoy
        /// membership, and registers itself on creation.
        /// </summary>
        protected Membership _membership;
        public Membership Membership { get { return _membership; } set { _membership = value; } }
        protected Vehicle _vehicle;
        public virtual Vehicle Vehicle { get{ return _vehicle; } }
        private FOPersonBase _person;
        /// <summary>
        /// Wraps an existing entity; anything not a Vehicle leaves _vehicle null.
        /// </summary>
        protected FOVehicleBase(GTA.Entity ent) : base(ent) {
            _vehicle = ent as Vehicle;
            _entity = _vehicle;
            _flavor = new FlavorComponent(this, new CreationArgs());
            Core.Sp.FileForRegistration(this);
        }
        /// <summary>
        /// Spawns a fresh vehicle from the hash.
        /// </summary>
        public FOVehicleBase(VehicleHash hash) {
            Shortcuts.GetVehicleType(hash);
            _vehicle = CreateVehicle(hash);
            _entity = _vehicle;
            _flavor = new FlavorComponent(this, new CreationArgs());
            Core.Sp.FileForRegistration(this);
        }
        /// <summary>
        /// The flag and persistence both follow the state.
        /// </summary>
        public override void SetEssential(bool state) {
            Vehicle.IsPersistent = state;
            _essential = state;
        }

        public override void OnRaycast() {
            base.OnRaycast();
        }
        protected override void OnTick(int tick) {
        }

    }
}
