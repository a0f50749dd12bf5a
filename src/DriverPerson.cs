/*
 * A ped that drives an FOVehicle toward its membership's target, with the work split across three
 * tick rates. The medium tick picks the target, the long tick issues the drive order, and every
 * tick re-issues the approach while a target ped is within 10 units of the vehicle. For cars, each
 * long tick also checks whether the ped has barely moved. After three such checks it is flagged
 * stuck and sent to a random nearby street point. Target picking and normal driving then pause
 * until the ped moves at least 1 unit from its reference point.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
namespace Zalnovel
{

    public class DriverPerson : FOPerson
    {
        FOVehicle foVehicle;
        public DriverPerson(Ped ped, FOVehicle wank) : base(ped) {
            foVehicle = wank;
            // Both constructors set up the ped the same way: permanent events are blocked, it
            // joins Relation.Homies, and its names come from Core.Names keyed by the ped's handle.
            ped.BlockPermanentEvents = true;
            ped.RelationshipGroup = Relation.Homies;
            _flavor.FirstName = Core.Names.GetFirstName(this.Ped.Gender, this.Ped.Handle);
            _flavor.LastName = Core.Names.GetLastName(this.Ped.Handle);
        }
        /// <summary>
        /// This constructor leaves foVehicle null until the driver is registered with a vehicle's
        /// membership.
        /// </summary>
        public DriverPerson(PersonCreationArgs e) : base(e)
        {
            _ped.BlockPermanentEvents = true;
            _ped.RelationshipGroup = Relation.Homies;
            _flavor.FirstName = Core.Names.GetFirstName(this.Ped.Gender, this.Ped.Handle);
            _flavor.LastName = Core.Names.GetLastName(this.Ped.Handle);
        }

        protected override void OnNewFOVehicleRegistration()
        {
            foVehicle = Membership.FOVehicle;
        }

        Vector3 runwayOneStart = new Vector3(1048, 3078, 43);
        Vector3 runwayOneEnd = new Vector3(1674, 3247, 41);

        float _stoppingDistance = 15f;
        void Common()
        {
  
        }

        /// <summary>
        /// A target ped that is in a vehicle is chased. A target on foot more than 10 units from
        /// the vehicle is driven to at speed 30, stopping within _stoppingDistance. A target on
        /// foot within 10 units gets no order here, because OnTick covers that range. Any other
        /// target, including none, gets a cruise at 30 with driving style 2220.
        /// </summary>
        void DriveToTarget()
        {
            if (Membership.Target is Ped targetPed)
            {
                if (targetPed.IsInVehicle()) {
                    Ped.Task.VehicleChase(targetPed);
                    return;
                }
                if (targetPed.Position.DistanceTo(Membership.FOVehicle.Vehicle.Position) > 10f)
                {
                    Shortcuts.DriveOrFlyTo(Ped, foVehicle, targetPed.Position, _stoppingDistance, 30);
                    return;
                }
            } else Ped.Task.CruiseWithVehicle(Membership.FOVehicle.Vehicle, 30, 2220);
        }

        /// <summary>
        /// Runs every tick, so a nearby target ped is re-approached continuously rather than only
        /// on long ticks. This check ignores both _stuck and whether the target is in a vehicle.
        /// base.OnTick runs afterwards in every case.
        /// </summary>
        protected override void OnTick(int tick)
        {
            if (Membership.Target is Ped targetPed)
            {
                if (targetPed.Position.DistanceTo(Membership.FOVehicle.Vehicle.Position) < 10f)
                {
                    Shortcuts.DriveOrFlyTo(Ped, foVehicle, targetPed.Position, _stoppingDistance, 30);
                }
            }
            base.OnTick(tick);
        }
        void DriveToTarget(Vector3 loc)
        {
            Shortcuts.DriveOrFlyTo(Ped, foVehicle, loc, _stoppingDistance, 30);
        }

        #region Try to see if can talk
        void PlayerInteraction(System.Windows.Forms.KeyEventArgs e)
        {
            if (Game.Player.Character.Position.DistanceTo(Ped.Position) < 3f)
            {
            }
        }
        #endregion

        protected override void OnMediumTick(int tick) {
            if (!_stuck)
                Membership.DetermineTarget();
        }

        protected override void OnLongTick(int tick)
        {
            if(!_stuck)
                DriveToTarget();
            // Stuck tracking runs only for cars, so other vehicle types never set _stuck and never
            // pause target picking.
            if(foVehicle.Type == VehicleType.Car)
            {
                DetermineStuck();
                HandleStuck();
            }
        }

        /// <summary>
        /// A ped that has moved less than 1 unit since the last check changes nothing while within
        /// 1.2x the stopping distance of the target (15 gives 18), and counts one more stuck check
        /// when farther. Otherwise the reference point is reset and the stuck state clears.
        /// </summary>
        void DetermineStuck() {
            if (Membership.Target != null)
            {
                if (_stuckLocTester.DistanceTo(Ped.Position) < 1f && Shortcuts.DistanceLessThan(Ped.Position, Membership.Target.Position, _stoppingDistance + (_stoppingDistance * 0.2f)))//stopping distance + 20%  
                {
                    return;
                }
                if (_stuckLocTester.DistanceTo(Ped.Position) < 1f)
                {
                    _stuckTick++;
                    return;
                }
                // Copies the current position as the new reference point. It starts as the default
                // zero vector, so the first check lands here unless the ped is within 1 unit of
                // the origin.
                _stuckLocTester = new Vector3(Ped.Position.X, Ped.Position.Y, Ped.Position.Z); 
                _stuck = false;
                _stuckTick = 0;
            }
        }

        bool _stuck = false;

        public bool Stuck
        {
            get
            {
                return _stuck;
            }
        }

        int _stuckTick = 0;
        Vector3 _stuckLocTester;

        /// <summary>
        /// The counter only resets on movement, so stuck checks need not be consecutive to reach 3.
        /// Resetting the count to 0 means a ped that is still stuck gets a fresh random drive after
        /// three more counted checks.
        /// </summary>
        void HandleStuck()
        {
            if (_stuckTick >= 3)
            {
                _stuck = true;
                // Passes 5 and 30 to the drive task toward a random street point. The order stands
                // until the ped moves 1 unit and DetermineStuck clears _stuck.
                Ped.Task.DriveTo(Membership.FOVehicle.Vehicle,RandomLocationOnStreet(), 5f, 30f);
                _stuckTick = 0;
            }
        }

        System.Random rnd = new System.Random();

        /// <summary>
        /// Picks a point up to 199 units away on X and Y (Next's upper bound is exclusive), puts it
        /// at the ground height there, then snaps to the nearest street position.
        /// </summary>
        Vector3 RandomLocationOnStreet()
        {
            Vector3 point = Ped.Position + new Vector3(rnd.Next(-200, 200), rnd.Next(-200, 200), 0);
            float groundZ = World.GetGroundHeight(new Vector2(point.X, point.Y));
            return World.GetNextPositionOnStreet(new Vector3(point.X, point.Y, groundZ));
        }
    }

}
