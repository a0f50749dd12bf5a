/*
 * A vehicle entity with a radial-menu action list, a map blip and, optionally, a convoy. The hash
 * constructor spawns the vehicle and its blip, and on request a persistent driver wrapped in
 * DriverPerson and grouped with a passenger list into a Membership. The wrapping constructor
 * adopts an existing vehicle and turns a non-player driver into its owner. OnTick keeps the blip
 * on the vehicle and colours it by the convoy's state. Action runs the chosen menu entry and hands
 * RemovePersistenceOnDistanceUnimportance to the owner's conversation as its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GTA;
using GTA.Native;
using GTA.Math;

using static FalloutSanAndreas.Factories.Factory;

namespace Zalnovel {
    /// <summary>
    /// A fallout vehicle!
    /// This class is mainly used for "convoys" of jerks.
    /// </summary>
    public class FOVehicle : FOVehicleBase {

        /// <summary>
        /// The vehicle's type, from its model. The vehicle has its own tracking blip, and for the
        /// first constructor an optional spawned driver forming a convoy Membership.
        /// </summary>
        private VehicleType _type;
        public VehicleType Type { get { return _type; } }
        /// <summary>
        /// Set only by the wrapping constructor, when a ped other than the player sits in the
        /// driver seat; Action choice 2 does nothing while it is null.
        /// </summary>
        protected FOPerson _owner;
        private Blip _blip;
        public FOVehicle(VehicleHash hash, bool fillItWithJerks, int passengerCount, bool distance) : base(hash) {

            // Entry 0 is blank, and entries 1 to 3 match the choices Action handles. Entry 3 is
            // rewritten whenever escort mode is toggled.
            ActionStrings = new string[]{
                "",
                "\"Fast Travel\"",
                "Talk to driver",
                "Set to Escort"
            };

            DipStrings = new string[] { "Coming Soon", "Coming Soon" };
            ThirdStrings = new string[] { "Coming Soon", "Coming Soon" };
            Flavor.FirstName = Shortcuts.VehicleToString(_vehicle);
            Flavor.GUIColor = RGB.Yellow;
            // Only this constructor makes a blip, so for wrapped vehicles OnTick and OnDeath find
            // it null and skip their blip work.
            _blip = World.CreateBlip(_vehicle.Position);
            _type = Shortcuts.GetVehicleType((VehicleHash)_vehicle.Model.Hash);
            if (fillItWithJerks) {
                if (passengerCount > _vehicle.PassengerSeats) {
                    passengerCount = _vehicle.PassengerSeats;
                }
                // The driver is spawned at an offset of 50 units behind and 100 below the player,
                // then put straight into the driver seat.
                Ped driver = World.CreatePed(new Model(1641152947), Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0, -50, -100f)));
                // Persistence keeps the game from despawning the driver while it belongs to the
                // convoy.
                driver.IsPersistent = true;
                Function.Call(Hash.SET_PED_FLEE_ATTRIBUTES, driver, 0, 0);
                Function.Call(Hash.SET_PED_COMBAT_ATTRIBUTES, driver, 17, 1);
                driver.SetIntoVehicle(_vehicle, VehicleSeat.Driver);
                DriverPerson driverperson = new DriverPerson(driver, this);
                List<FOPerson> passengerList = new List<FOPerson>(_vehicle.PassengerSeats);
                for (int i = 0; i < 0; i++) {
                    Ped passenger = World.CreateRandomPed(Game.Player.Character.Position);
                    passenger.IsPersistent = true;
                    passenger.SetIntoVehicle(_vehicle, VehicleSeat.Any);
                    FOPerson passengerperson = new FOPerson(passenger);
                    passengerList.Add(passengerperson);
                }
                // The Membership links this vehicle, its driver and the passenger list; OnTick and
                // Action choice 3 both read it.
                _membership = new Membership(this, driverperson, passengerList);
            }
        }
        public FOVehicle(Vehicle veh) : base(veh) {
                _entity = veh;
                ActionStrings = new string[]{
                "",
                "\"Fast Travel\"",
                "Talk to Driver"
            };

                DipStrings = new string[] { "Coming Soon", "Coming Soon" };
                ThirdStrings = new string[] { "Coming Soon", "Coming Soon" };
                Flavor.FirstName = Shortcuts.VehicleToString(veh);
                Flavor.GUIColor = RGB.Yellow;
                // The owner name is appended to the flavour text only for a non-player driver; an
                // empty or player-driven vehicle keeps the plain vehicle name.
                Ped driver = _vehicle.GetPedOnSeat(VehicleSeat.Driver);
                if (driver != null && driver != Game.Player.Character) {
                    _owner = Core.Sp.WorldDriverToPerson(veh);
                    Flavor.FirstName = Flavor.FirstName + "\nOwner: " + _owner.Flavor.Name;
                }


        }
        protected override void OnDeath() {
            if(_blip != null) {
                _blip.Remove();
            }
            base.OnDeath();
        }

        public override void OnRaycast() {
            Core.RadialController.SetFlavor(this);
        }

        public Blip Blip {
            get {
                return _blip;
            }
        }
        /// <summary>
        /// Runs each tick and resets the blip scale to 0.7. The colour is checked in order: a stuck
        /// driver gives green, otherwise no target gives blue, the player as target gives red, and
        /// any other target gives yellow. Without a Membership the colour is left unchanged.
        /// </summary>
        protected override void OnTick(int tick) {
            if(_blip != null) {
                _blip.Position = Vehicle.Position;
                _blip.Scale = 0.7f;
                if(Membership != null) {
                    if(!Membership.Driver.Stuck) {
                        if (Membership.Target == null) {
                            _blip.Color = BlipColor.Blue;
                        }
                        else if(Membership.Target == Game.Player.Character) {
                            _blip.Color = BlipColor.Red;
                        }
                        else {
                            _blip.Color = BlipColor.Yellow;
                        }
                    }
                    else {
                        _blip.Color = BlipColor.Green;
                    }
                }
            }
        }

        /// <summary>
        /// When the conversation ends at Stranger, the owner is made despawnable again.
        /// </summary>
        void RemovePersistenceOnDistanceUnimportance(object sender, BetaDialogueChoiceCardArgs e) {
            ConversationComponent convoComp = sender as ConversationComponent;

            if(convoComp.Person.Relations.RelationshipWithPlayer == Relationship.Stranger) {
                convoComp.Person.Ped.IsPersistent = false;
            }
        }

        public override void Action(int choice) {
            switch (choice) {
                case 1: {
                        //Fast Travel for car 
                        Vehicle.Speed = 500f;
                        break;
                    }
                case 2: {
                        if (_owner != null) {
                            if (_owner.Ped != Game.Player.Character) {
                                if (_owner.Ped.IsInVehicle(Vehicle)) {
                                    TaskSequence seq = new TaskSequence();
                                    // Beyond 100 units the owner is made persistent so the game
                                    // does not despawn it during the talk. The conversation
                                    // callback clears persistence again if the relationship ends
                                    // at Stranger.
                                    if ((World.GetDistance(_owner.Ped.Position, Game.Player.Character.Position) > 100f)) {
                                        _owner.Ped.IsPersistent = true;
                                    }
                                    // Blocking permanent events keeps ambient reactions from
                                    // overriding the scripted exit from the vehicle.
                                    _owner.Ped.BlockPermanentEvents = true;
                                    seq.AddTask.LeaveVehicle();
                                    seq.AddTask.Wait(3000);
                                    seq.Close();
                                    _owner.Ped.Task.PerformSequence(seq);
                                    seq.Dispose();

                                    // Pauses the whole script for 1300 ms between ordering the
                                    // exit and starting the conversation.
                                    Script.Wait(1300);

                                    _owner.Convo.StartConversation(RemovePersistenceOnDistanceUnimportance);

                                    // The green blip marks the owner on the map while the
                                    // conversation runs.
                                    _owner.Blip.Create(BlipColor.Green);
                                }
                            }
                        }
                        break;
                    }
                case 3: {
                        if (Membership != null) {
                            // SetEscort receives the opposite of the current mode. A true return
                            // gives the label "Set to Cruise" and a false one "Set to Escort".
                            if (Membership.SetEscort(!Membership.Escort)) {
                                ActionStrings[3] = "Set to Cruise";
                            }
                            else {
                                ActionStrings[3] = "Set to Escort";
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Diplomacy choices have no effect for vehicles, matching the placeholder DipStrings.
        /// </summary>
        public override void Diplomacy(int choice) {

        }



    }

}
