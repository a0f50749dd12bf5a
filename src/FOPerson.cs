namespace Zalnovel
{
    public class FOPerson : FOPersonBase
    {
        private bool verifiedInCar = false;

        private Raycaster ray = Core.Raycaster;

        public FOPerson(GTA.Ped ped)
            : base(ped)
        {
            SetStrings();
        }

        /// <summary>
        /// Only this constructor creates the overhead health display; people wrapped from an
        /// existing ped get none.
        /// </summary>
        public FOPerson(PersonCreationArgs e)
            : base(e)
        {
            SetStrings();

            _overhead = new OverheadHealthHUD(this, _flavor);
        }

        /// <summary>
        /// Index 0 of each array is left empty so the radial choice numbers 1..n line up with the
        /// switch cases in Action and Diplomacy.
        /// </summary>
        private void SetStrings()
        {
            // ActionStrings serve a dual purpose -- as a container for flavor strings and for the RadialController
            this.ActionStrings = new string[] { "", // common to all entities -- do not change [0]
                "Hold Position on Crosshair",
                "Cancel Hold Position",
                "Shoot Person on Crosshair",
                "Enter Vehicle on Crosshair as Passenger"
            };

            // Each entity can have different diplomacy options
            this.DipStrings = new string[] { "",
                "Coming soon"
            };

            this.ThirdStrings = new string[]
            {
                "",
                "Coming soon"
            };
        }

        /// <summary>
        /// Frees the vehicle seat before the base death handling runs, while Membership is still
        /// reachable.
        /// </summary>
        protected override void OnDeath()
        {
            if (Membership != null)
            {
                Membership.ReportVacatedSeat(this);
            }

            base.OnDeath();
        }

        #region Convenience

        /// <summary>
        /// Called when raycast identifies us
        /// </summary>
        public override void OnRaycast()
        {
            base.OnRaycast();
            Core.RadialController.SetFlavor(this);
        }

        /// <summary>
        /// The choice numbers match the ActionStrings indexes: 1 hold position at the crosshair
        /// hit, 2 cancel, 3 fight the ped under the crosshair, 4 board the crosshair vehicle as a
        /// passenger.
        /// </summary>
        public override void Action(int choice)
        {

            switch (choice)
            {
                default:
                    break;
                case 1:
                    if (ray.IsHitting)
                    {
                        GTA.Math.Vector3 dest = ray.HitLoc;

                        PedPlus.Speak(VoiceReaction.CHAT_RESP);
                        // Sends the ped walking to the raycast hit point.
                        GTA.Native.Function.Call(GTA.Native.Hash.TASK_FOLLOW_NAV_MESH_TO_COORD, Ped, dest.X, dest.Y, dest.Z, 20f, -1, 0f, 0f, 0f);
                    }
                    break;
                case 2:
                    CancelOrder();
                    break;
                case 3:
                    // The ped never fights itself; no action is taken unless another ped is under
                    // the crosshair.
                    if (ray.HitPed != null && ray.HitPed != Ped)
                    {
                        if (ray.HitPed != null)
                        {
                            Ped.Task.FightAgainst(ray.HitPed);
                        }
                        else
                        {
                            if (ray.IsHitting && ray.HitEntity == null)
                            {
                                Ped.Task.ShootAt(ray.HitLoc);
                            }
                            else
                            {
                                Ped.Task.ShootAt(Ped.Position + GTA.Math.Vector3.WorldUp * 10);
                            }
                        }
                    }
                    break;

                case 4:
                    if (Core.Raycaster.HitVehicle != null)
                    {
                        Ped.Task.EnterVehicle(Core.Raycaster.HitVehicle, GTA.VehicleSeat.Passenger);
                    }
                    break;
            }
        }

        /// <summary>
        /// Any choice not listed, including 0, falls into the default and also makes this person an
        /// Enemy; choices 2 and 3 do nothing.
        /// </summary>
        public override void Diplomacy(int choice)
        {
            switch (choice)
            {
                case 1: // Hostile
                    Relations.SetNewRelationship(Relationship.Enemy);
                    break;
                case 2: // Grouped
                    break;
                case 3: // Follower
                    break;

                default: // Exit
                    Relations.SetNewRelationship(Relationship.Enemy);
                    break;
            }
        }

        // END CONVENIENCE
        #endregion

        #region Tick

        protected override void OnTick(int tick)
        {
            // Base.OnTick will call our underlying _entEventHandler.OnTick
            base.OnTick(tick);

            // The marker rules run in order and later ones win. Bodyguards and questgivers always
            // show the marker; a Stranger hides it; the color follows the relationship. A marker
            // that is not always shown appears only while the ped is in combat within 100 units of
            // the player.
            if (_marker != null)
            {
                // Always show for our followers/questgivers
                if (Relations.RelationshipWithPlayer == Relationship.Bodyguard || Relations.RelationshipWithPlayer == Relationship.Questgiver)
                {
                    if (!_marker.Active)
                        _marker.SetActive(true);
                    _marker.AlwaysShow = true;
                }

                // Turn off for strangers
                if (Relations.RelationshipWithPlayer == Relationship.Stranger)
                {
                    _marker.AlwaysShow = false;
                    _marker.SetActive(false);
                }

                // Make sure our color is up to date
                if (_marker.Active)
                    _marker.SetColor(Relations.RelationshipWithPlayer, CombatModifier.Normal);

                // Last ditch to make sure we don't clutter up the screen
                if (!Marker.AlwaysShow)
                {
                    if (Ped.IsInCombat && Ped.Position.DistanceTo(GTA.Game.Player.Character.Position) < 100)
                        _marker.SetActive(true);
                    else
                        _marker.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Navigation runs only for people assigned to a vehicle, and before the base medium-tick
        /// logic.
        /// </summary>
        protected override void OnMediumTick(int tick)
        {
            if (Membership != null)
            {
                NavigationLogic();
            }

            base.OnMediumTick(tick);
        }

        /// <summary>
        /// verifiedInCar marks that the ped was seen seated at least once, so a fall-out is
        /// reported once for each exit rather than every tick before boarding.
        /// </summary>
        private void NavigationLogic()
        {
            if (!verifiedInCar && Ped.IsSittingInVehicle(Membership.FOVehicle.Vehicle))
            {
                verifiedInCar = true;
            }

            if (verifiedInCar && !Ped.IsSittingInVehicle(Membership.FOVehicle.Vehicle))
            {
                // Report that we left the vehicle so it can change it's "state" depending on how many occupants there are.
                Membership.ReportFallenOutOfVehicle(this);

                verifiedInCar = false;
            }

            // Distance sets the behavior: under 4 units the ped enters any seat, over 20 it uses
            // the phone, and in between it runs to the vehicle.
            if (!Ped.IsSittingInVehicle(Membership.FOVehicle.Vehicle))
            {
                if (Membership.FOVehicle.Vehicle.Position.DistanceTo(Ped.Position) < 4) // Close, entering
                {
                    if (!Ped.IsGettingIntoAVehicle)
                    {
                        Ped.Task.EnterVehicle(Membership.FOVehicle.Vehicle, GTA.VehicleSeat.Any);
                    }
                }
                else if (Membership.FOVehicle.Vehicle.Position.DistanceTo(Ped.Position) > 20) // Super far, call a cab
                {
                    Ped.Task.UseMobilePhone();
                }
                else
                {
                    Ped.Task.RunTo(Membership.FOVehicle.Vehicle.Position);
                }
            }
        }
        #endregion
    }
}
