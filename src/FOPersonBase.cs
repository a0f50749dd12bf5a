/*
 * Wraps a game ped as a scripted person. One constructor adopts an existing entity and the other
 * spawns a random ped six metres in front of the player; both end in Initialize. Initialize builds
 * the blip, flavor, relations, questgiver and functions components, files the person with Core.Sp,
 * and only then builds the conversation component. A Membership is attached later through
 * AssignToFOVehicle, which stores it and then runs an overridable hook. Each short tick drives
 * bodyguard following unless an order is pending, each regular tick refreshes a visible blip, and
 * Dispose releases the questgiver once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
    public abstract class FOPersonBase : EntityBase, IDisposable 
    {
        #region Components
        protected FunctionsComponent _pedPlus;
        public FunctionsComponent PedPlus { get { return _pedPlus; } }
        protected QuestgiverComponent _questgiver;
        public QuestgiverComponent Questgiver { get { return _questgiver; } }
        protected RelationsComponent _relations;
        public RelationsComponent Relations { get { return _relations; } }
        protected ConversationComponent _convo;
        public ConversationComponent Convo { get { return _convo; } }
        /// <summary>
        /// Null until AssignToFOVehicle runs; Membership.FindNewTarget treats a null value as a
        /// person who belongs to no vehicle.
        /// </summary>
        public Membership Membership;
        #endregion

        /// <summary>
        /// Allows FOPerson to have customized behavior when this object is registered with an FOVehicle
        /// </summary>
        public void AssignToFOVehicle(Membership newMembership)
        {
            // The membership is stored before the hook runs, so an override of
            // OnNewFOVehicleRegistration can already read it.
            this.Membership = newMembership;
            OnNewFOVehicleRegistration();
        }

        /// <summary>
        /// Empty by default; derived persons override it to react when they join a vehicle's
        /// membership.
        /// </summary>
        protected virtual void OnNewFOVehicleRegistration() { }

        #region Basic Properties
        protected OverheadHUDBase _overhead;
        public OverheadHUDBase Overhead { get { return _overhead; } }

        /// <summary>
        /// Starts false; Membership only recruits a person for pickup while this is true.
        /// </summary>
        protected bool _needsRide = false;
        public bool NeedsRide { get { return _needsRide; } }

        protected Ped _ped;
        public virtual Ped Ped { get { return _ped; } }
        #endregion

        /// <summary>
        /// This method is a wrap for command issued, which would need to be publically accessed.
        /// </summary>
        public void CancelOrder() { _commandIssued = false; } 

        protected FOPersonBase(Entity ent) : base(ent)
        {
            // The entity is stored as the ped here and copied into the base _entity later by
            // Initialize.
            this._ped = ent as Ped;

            // Adopted peds start non-persistent, so the game may despawn them; SetEssential(true)
            // makes them persistent again.
            this._ped.IsPersistent = false;

            // The compass marker exists only when both settings are on, and it starts inactive.
            if (SettingsManager.UseCompassImportantMarkers)
            {
                if (SettingsManager.UseCompass)
                {
                    _marker = new EntityMarker(this._ped);
                    this._marker.SetActive(false);
                }
            }

            // Adopted persons get default creation args, with RandomWorldPos false and no names,
            // handle or sound set.
            Initialize(new PersonCreationArgs());
        }

        protected FOPersonBase(PersonCreationArgs e)
        {
            // The ped is spawned at the player's position and then moved to the point six metres
            // ahead along the player's facing, using the local offset (0, 6, 0).
            _ped = World.CreateRandomPed(Game.Player.Character.Position);
            _ped.Position = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0, 6f, 0));

            if (SettingsManager.UseCompassImportantMarkers)
            {
                if (SettingsManager.UseCompass)
                {
                    _marker = new EntityMarker(this._ped);
                    this._marker.SetActive(false);
                }
            }

            Initialize(e);
        }

        /// <summary>
        /// Implements death changes for persons.
        /// </summary>
        protected override void OnDeath()
        {
            // The blip is removed only while visible; base.OnDeath runs either way.
            if (Blip.Visible)
            {
                Blip.Remove();
            }

            base.OnDeath();
        }

        private void Initialize(PersonCreationArgs e)
        {
            // Sets the base entity to the ped before any component is built from this person.
            this._entity = this._ped;

            _blip = new BlipComponent(this);
            _flavor = new FlavorComponent(this, e);
            _relations = new RelationsComponent(this);
            _questgiver = new QuestgiverComponent(this);
            _pedPlus = new FunctionsComponent(this);

            // Registration with the spawn pool happens before the conversation component exists,
            // so _convo is still null during that call.
            Core.Sp.FileForRegistration(this);

            _convo = new ConversationComponent(this);
        }

        /// <summary>
        /// Player position cached on each short tick and used as the destination of the
        /// follow-navmesh task.
        /// </summary>
        Vector3 playerLoc;
        FOPersonBase _person;

        public override void SetEssential(bool state)
        {
            // Persistence and the essential flag are kept equal, so an essential ped is not
            // despawned by the game.
            this.Ped.IsPersistent = state;
            this._essential = state;
        }

        protected override void OnTick(int tick)
        {
            base.OnTick(tick);
            // Blip.Update runs only while the blip is visible.
            if (Blip.Visible)
            {
                Blip.Update();
            }
        }

        /// <summary>
        /// Bodyguard behaviour: forces the Homies relationship group and, while the ped is alive,
        /// makes it follow the player or board the player's vehicle, or leave its own vehicle once
        /// the player is on foot.
        /// </summary>
        protected override void OnShortTick(int tick)
        {
            if (_relations != null)
            {
                playerLoc = Game.Player.Character.Position;

                // While _commandIssued is true all following is suspended; CancelOrder clears it.
                if (!_commandIssued)
                {
                    if (_relations.RelationshipWithPlayer == Relationship.Bodyguard)
                    {
                        if (_relations.RelationshipWithPlayer == Relationship.Bodyguard)
                        {
                            if (_relations.ActualRelation != Relation.Homies)
                            {
                                Ped.RelationshipGroup = Relation.Homies;
                            }
                            if (Ped.IsAlive)
                            {
                                if (Game.Player.Character.IsSittingInVehicle())
                                {
                                    // Example: the player sits in a car 8 m away, so the ped is
                                    // sent on a navmesh walk to playerLoc; at 6 m or less it is
                                    // told to enter any seat of that car unless it is already in
                                    // or entering a vehicle.
                                    if (Ped.Position.DistanceTo(Game.Player.Character.Position) > 6)
                                    {
                                        Function.Call(Hash.TASK_FOLLOW_NAV_MESH_TO_COORD, Ped, playerLoc.X, playerLoc.Y, playerLoc.Z, 20f, -1, 0f, 0f, 0f);
                                        return;
                                    }
                                    else
                                    {
                                        if (!Ped.IsInVehicle() && !Ped.IsGettingIntoAVehicle)
                                        {
                                            Ped.Task.EnterVehicle(Game.Player.Character.CurrentVehicle, VehicleSeat.Any);
                                            return;
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // With the player on foot, a seated bodyguard is first told to
                                    // leave its vehicle; only after that does the 10 m follow
                                    // apply, and it is skipped while the ped is in combat.
                                    if (Ped.IsSittingInVehicle())
                                    {
                                        Ped.Task.LeaveVehicle();
                                        return;
                                    }
                                    else
                                    {
                                        if (Ped.Position.DistanceTo(Game.Player.Character.Position) > 10 && !Ped.IsInCombat)
                                        {
                                            Function.Call(Hash.TASK_FOLLOW_NAV_MESH_TO_COORD, Ped, playerLoc.X, playerLoc.Y, playerLoc.Z, 20f, -1, 0f, 0f, 0f);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #region IDisposable Support
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The questgiver is the only component disposed here.
                    _questgiver.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
