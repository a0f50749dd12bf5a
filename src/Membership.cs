/*
 * Ties one FOVehicle to its driver and passenger list and decides which entity the vehicle should
 * head for. The constructor assigns this membership to the driver and to each passenger through
 * AssignToFOVehicle. DetermineTarget is meant to be called repeatedly: it first works through
 * queued fallen comrades, then a pending pickup, then, while seats are free, recruits a stranger
 * from the spawn pool who needs a ride. Otherwise the target is the player in escort mode, or
 * null. ReportVacatedSeat, ReportFallenOutOfVehicle and InviteNewMember feed the lists it reads.
 */
using System;
using System.Collections.Generic;
using GTA;

namespace Zalnovel
{
    // A "Membership" keeps track of the vehicle and its personnel.

    /// <summary>
    /// A class to manage the report of the vehicle and any of its passengers or driver.
    /// </summary>
    public class Membership
    {
        private FOVehicle _wankcar;
        public FOVehicle FOVehicle { get { return _wankcar; } }
        private DriverPerson _driver;
        public DriverPerson Driver { get { return _driver; } }
        /// <summary>
        /// The list passed to the constructor is kept by reference, so additions here also show up
        /// in the caller's list.
        /// </summary>
        private List<FOPerson> _registeredPassengers;
        public List<FOPerson> RegisteredPassengers { get { return _registeredPassengers; } }

        /// <summary>
        /// Cleared once that person sits in the vehicle or is reported through ReportVacatedSeat.
        /// </summary>
        public FOPerson JerkToPickup { get; set; } // Only used if there's a fallen comrade while they're in idle mode.

        /// <summary>
        /// Read once, when the membership is constructed.
        /// </summary>
        SpawnPool sp = Core.Sp;

        public Membership(FOVehicle wankcar, DriverPerson driver, List<FOPerson> passengers)
        {
            // Created first so that ReportFallenOutOfVehicle and DetermineTarget always find a
            // list.
            _fallenComrades = new List<FOPerson>();

            this._wankcar = wankcar;

            this._driver = driver;
            // The driver is assigned but not added to _registeredPassengers, so seat counts and
            // IsEachJerkInside cover passengers only.
            driver.AssignToFOVehicle(this);

            this._registeredPassengers = passengers;
            foreach (FOPerson p in _registeredPassengers) { p.AssignToFOVehicle(this); }
        }

        private bool _escort = false;
        public bool Escort { get { return _escort; } }
        /// <summary>
        /// Returns the new state; only while it is true does DetermineTarget make the player the
        /// target.
        /// </summary>
        public bool SetEscort(bool state)
        {
            _escort = state;
            if (state)
            {
                UI.Notify("The ~r~Escort Car~s~ has been switched to ~r~'Follow'~s~ mode.");
            }
            else
            {
                UI.Notify("The ~r~Escort Car~s~ has been switched to ~y~'Cruise World'~s~ mode.");
            }
            return _escort;
        }

        public void InviteNewMember(FOPersonBase person)
        {
            person.AssignToFOVehicle(this);
            _registeredPassengers.Add(person as FOPerson);
            // A new member is also queued as fallen, so DetermineTarget steers the vehicle toward
            // them until they are inside.
            ReportFallenOutOfVehicle(person as FOPerson);
        }

        /// <summary>
        /// Use this method if a passenger has died.
        /// </summary>
        /// <param name="deadJerk"></param>
        public void ReportVacatedSeat(FOPerson deadJerk)
        {
            // Removing the member from both lists, and as the pending pickup, keeps DetermineTarget
            // from chasing a dead passenger.
            _registeredPassengers.Remove(deadJerk);
            if (_fallenComrades.Contains(deadJerk))
            {
                _fallenComrades.Remove(deadJerk);
            }
            if (JerkToPickup == deadJerk)
            {
                JerkToPickup = null;
            }
        }

        /// <summary>
        /// Method insures whether all the FOPerson and the driver are sitting in the vehicle.
        /// </summary>
        /// <returns></returns>
        public bool IsEachJerkInside()
        {
            // Only registered passengers are checked; with no passengers this returns true.
            foreach (FOPerson p in _registeredPassengers)
            {
                if (!p.Ped.IsSittingInVehicle(_wankcar.Vehicle)) { return false; }
            }
            return true;
        }

        private List<FOPerson> _fallenComrades;
        public void ReportFallenOutOfVehicle(FOPerson comrade)
        {
            // Duplicates are not filtered, so reporting one person twice queues them twice.
            _fallenComrades.Add(comrade);
        }

        private Entity _target;
        public Entity Target { get { return _target; } }
        private void SetTarget(Ped target)
        {
            if (_target != target)
            {
                _target = target;
            }
        }

        private bool _escortCar;
        public bool EscortCar { get { return _escortCar; } set { _escortCar = value; } }

        public void DetermineTarget()
        {
            // With no one queued, the seat, pickup and escort rules below apply; otherwise the
            // final branch heads for the first queued comrade.
            if (_fallenComrades.Count == 0)
            {
                // Example: 3 passenger seats and 3 registered passengers means no free slot, so
                // nobody is recruited; the target is the player in escort mode while the player is
                // outside this vehicle, and null otherwise.
                if (!this.MembershipSlotAvailable())
                {
                    if (!Game.Player.Character.IsInVehicle(this._wankcar.Vehicle))
                    {
                        if (_escort)
                        {
                            SetTarget(Game.Player.Character);
                            return;
                        }
                        else 
                        {
                            SetTarget(null);
                            return;
                        }
                    }
                    else
                    {
                        SetTarget(null);
                        return;
                    }
                }

                if (JerkToPickup == null)
                {
                    if (_fallenComrades.Count == 0)
                    {
                        // On recruitment, InviteNewMember adds the person as a passenger and
                        // queues them as fallen, so the next call takes the queued-comrade branch
                        // toward them.
                        FOPerson newFOPerson = FindNewTarget();
                        if (newFOPerson != null && newFOPerson.NeedsRide)
                        {
                            JerkToPickup = newFOPerson;
                            InviteNewMember(newFOPerson);
                            return;
                        }
                        else
                        {
                            if (!Game.Player.Character.IsInVehicle(this.FOVehicle.Vehicle))
                            {
                                if (_escort)
                                {
                                    SetTarget(Game.Player.Character);
                                    return;
                                }
                                else 
                                {
                                    SetTarget(null);
                                    return;
                                }
                            }
                            else
                            {
                                SetTarget(null);
                                return;
                            }
                        }
                    }
                    else
                    {
                        JerkToPickup = _fallenComrades[0];
                        _fallenComrades.Remove(_fallenComrades[0]);
                        SetTarget(JerkToPickup.Ped);
                        return;
                    }
                }
                else
                {
                    // A pending pickup stays the target on each call and is cleared once it sits
                    // in this vehicle.
                    SetTarget(JerkToPickup.Ped);
                    if (JerkToPickup.Ped.IsInVehicle(_wankcar.Vehicle))
                    {
                        JerkToPickup = null;
                        return;
                    }
                }
            }
            else
            {
                // Only the head of the queue is considered; it is dequeued once inside the
                // vehicle, and the next call moves to the following entry.
                if (_fallenComrades[0].Ped.IsInVehicle(this.FOVehicle.Vehicle))
                {
                    _fallenComrades.Remove(_fallenComrades[0]);
                    return;
                }
                else
                {
                    SetTarget(_fallenComrades[0].Ped);
                }
            }
        }

        private FOPerson FindNewTarget()
        {
            // Returns the first match in PedDict key order, or null if none qualifies.
            foreach (FOPerson p in sp.PedDict.Keys)
            {
                // Only unattached persons with a Stranger relationship to the player who need a
                // ride are candidates.
                if (p.Membership == null && p.NeedsRide)
                {
                    if (p.Relations.RelationshipWithPlayer == Relationship.Stranger)
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        public bool SeatFree { get { return MembershipSlotAvailable(); } }

        public bool MembershipSlotAvailable()
        {
            // Example: 3 passenger seats with 2 registered passengers leaves a slot; with 3 there
            // is none. The driver is not counted.
            if (_registeredPassengers.Count < _wankcar.Vehicle.PassengerSeats) { return true; }
            else { return false; }
        }
    }
}
