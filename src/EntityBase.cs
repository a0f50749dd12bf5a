namespace Zalnovel
{
    /// <summary>
    /// Base for world entities. It routes Updater ticks to the overridable On*Tick methods and
    /// handles death and cleanup. Tick only runs while _entity is non-null, and Death clears it.
    /// </summary>
    public abstract class EntityBase : Updater
    {
        // PROTECTED FIELDS ///////////////////////////////////////////////////

        protected EntityComponentManager _entEventHandler;

        protected GTA.Entity _entity;

        protected EntityMarker _marker;

        protected QuestItemComponent _questItem;

        protected BlipComponent _blip;

        protected FlavorComponent _flavor;

        // ACTION/DIPLOMACY STRINGS ///////////////////////////////////////////

        public string[] ActionStrings;

        public string[] DipStrings;

        public string[] ThirdStrings;

        protected bool _commandIssued;

        protected bool _essential;


        // PUBLIC PROPERTIES //////////////////////////////////////////////////

        public EntityComponentManager EntityEventHandler
        {
            get
            {
                return _entEventHandler;
            }
        }

        public GTA.Entity Entity
        {
            get
            {
                return _entity;
            }
        }

        public EntityMarker Marker
        {
            get
            {
                return _marker;
            }
            set
            {
                _marker = value;
            }
        }

        public QuestItemComponent QuestItem { get; set; }

        public BlipComponent Blip
        {
            get
            {
                return _blip;
            }
        }

        public FlavorComponent Flavor
        {
            get
            {
                return _flavor;
            }
        }

        /// <summary>
        /// Subscribes Death to Core.OnClearAll so the entity is cleaned up on unload; props
        /// unsubscribe again right away.
        /// </summary>
        protected EntityBase(GTA.Entity ent) : base(0)
        {
            // assign our entity
            _entity = ent;

            // subscribe to Core.ClearAll so we can cleanup when the plugin is shutting down
            Core.OnClearAll += Death;

            // Props cannot be rampage murdered, but will disappear when being removed
            if (ent is GTA.Prop)
            {
                Core.OnClearAll -= Death;
            }

            // base constructors should create this
            _entEventHandler = new EntityComponentManager();

            // base constructor constructs flavor for us
            _flavor = new FlavorComponent("EntBlueWorldUNKNOWN!", "", RGB.Default, "Press 'Z' to identify.");
        }

        /// <summary>
        /// This constructor leaves _entity unset, so a derived class must assign it before ticks or
        /// SetEssential use it.
        /// </summary>
        protected EntityBase() : base(0)
        {
            // subscribe to Core.ClearAll so we can cleanup when the plugin is shutting down
            Core.OnClearAll += Death;

            // base constructors should create this
            _entEventHandler = new EntityComponentManager();

            // base constructor constructs flavor for us
            _flavor = new FlavorComponent("EntBlueSpawnUNKNOWN!", "", RGB.Default, "Press 'Z' to identify.");
        }
        #region QoL

        public bool CommandIssued { get { return _commandIssued; } }

        /// <summary>
        /// Additional Action logic for more complex entities
        /// </summary>
        /// <param name="choice"></param>
        public virtual void Action(int choice)
        {

        }

        /// <summary>
        /// Diplomacy logic
        /// </summary>
        /// <param name="choice"></param>
        public virtual void Diplomacy(int choice)
        {

        }

        /// <summary>
        /// Marks that a command was issued, then sends the radial index to Action or Diplomacy.
        /// Other switch values only set the flag.
        /// </summary>
        public void ReceiveCommand(RadialSwitch radSwitch, int radial)
        {
            _commandIssued = true;
            switch (radSwitch)
            {
                case RadialSwitch.Actions:
                    Action(radial);
                    break;
                case RadialSwitch.Diplomacy:
                    Diplomacy(radial);
                    break;
            }
        }

        public bool Essential
        {
            get
            {
                return _essential;
            }
        }

        /// <summary>
        /// Essential also controls persistence, so clearing it lets the game despawn the entity.
        /// </summary>
        public virtual void SetEssential(bool state)
        {
            _essential = state;
            _entity.IsPersistent = state;
        }

        #endregion

        /// <summary>
        /// Called when raycast identifies us
        /// </summary>
        public virtual void OnRaycast()
        {
            EntityEventHandler.OnRaycast();
            Core.RadialController.SetFlavor(this);
        }

        #region Tick
        /// <summary>
        /// All derived classes should override these tick methods
        /// </summary>
        /// <param name="tick"></param>
        protected virtual void OnTick(int tick)
        {

        }

        protected virtual void OnShortTick(int tick)
        {

        }

        protected virtual void OnMediumTick(int tick)
        {

        }

        protected virtual void OnLongTick(int tick)
        {

        }

        protected virtual void OnVeryLongTick(int tick)
        {

        }

        #endregion Tick

        #region Death
        protected virtual void OnDeath()
        {

        }
        public void Destruct(object sender, DeathEventArgs e)
        {
            Death(this, e);
        }
        #endregion Death


        #region Sealed Updater Overrides
        /// <summary>
        /// These Updater hooks are sealed and empty; derived classes use the On*Tick methods
        /// instead.
        /// </summary>
        protected sealed override void ActiveTick(int activeTick, int tick)
        {

        }

        protected sealed override void InactiveTick(int inactiveTick, int tick)
        {

        }

        protected sealed override void FirstActiveTick(int tick)
        {

        }

        protected sealed override void FirstInactiveTick(int tick)
        {

        }

        protected sealed override void FirstTick()
        {

        }

        protected sealed override void VeryLongTick(int tick)
        {
            OnVeryLongTick(tick);
        }

        protected sealed override void LongTick(int tick)
        {
            OnLongTick(tick);
        }

        protected sealed override void MediumTick(int tick)
        {
            OnMediumTick(tick);
        }

        protected sealed override void ShortTick(int tick)
        {
            OnShortTick(tick);
        }

        /// <summary>
        /// A dead ped or vehicle loses persistence and goes through Death. Death sets _entity to
        /// null, so the calls below would then use a null entity.
        /// </summary>
        protected sealed override void Tick(int tick)
        {
            if (_entity != null)
            {
                // if we are a ped, call the check death method
                if (_entity is GTA.Ped)
                {
                    GTA.Ped p = _entity as GTA.Ped;
                    if (!p.IsAlive)
                    {
                        p.IsPersistent = false;
                        Death(this, new DeathEventArgs(false));
                    }
                }
                else if (_entity is GTA.Vehicle)
                {
                    GTA.Vehicle v = _entity as GTA.Vehicle;
                    if (!v.IsAlive)
                    {
                        v.IsPersistent = false;
                        Death(this, new DeathEventArgs(false));
                    }
                }

                _entEventHandler.OnTick();
                OnTick(tick);
            }
        }
        #endregion Sealed Overrides
        /// <summary>
        /// Order matters: components and the subclass get notified first, while _entity and _flavor
        /// still exist. Then the compass marker is removed and the entity is deleted, killed or
        /// exploded. Only after that does it unsubscribe from the global tick and ClearAll and
        /// clear its references.
        /// </summary>
        private void Death(object sender, DeathEventArgs e)
        {
            // notify our that we are destructing
            EntityEventHandler.OnDeath();
            OnDeath();

            //Trigger ClearRequest
            if (_marker != null)
            {
                Core.Compass.DeleteCompassMarker(_marker);
            }


            //if delete
            if (e.disappear)
                _entity.Delete();

            else if (_entity is GTA.Ped)
                (this as FOPersonBase).Ped.Kill();

            else if (_entity is GTA.Vehicle)
                (this as FOVehicleBase).Vehicle.Explode();
            // Set for deletion
            Core.GlobalTick.OnGlobalTick -= GlobalTick;
            Core.OnClearAll -= Death;

            Core.Sp.RemovalNotify(this, true);
            _flavor = null;
            _entity = null;
        }
    }
}
