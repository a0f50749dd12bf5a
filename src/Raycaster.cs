/*
 * Casts two rays from the gameplay camera along its view direction on each update: one against
 * everything and one against a narrower set of flags. It records what the crosshair is on. A dead
 * ped within 5 m wins first, then a live ped, vehicle or prop, with a lone prop near the previous
 * hit point as a fallback. Props within 5 m are classified by model hash against the PropData
 * whitelists. A second pass maps the hit entity to a registered wrapper through the spawn pool and
 * calls its OnRaycast, and InteractWithCrosshair then acts on the stored hit.
 */
using System;
using System.Linq;

using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class Raycaster : QuickUpdater
    {
        Ped ped = Game.Player.Character;

        Vector3 _hitLoc;
        public Vector3 HitLoc { get { return _hitLoc; } }

        RaycastResult rayres;
        RaycastResult rayresTwo;

        /// <summary>
        /// Starts as Container and keeps its last value until a prop within 5 m is classified
        /// again.
        /// </summary>
        PropType _propType = PropType.Container;
        public PropType PropType { get { return _propType; } }

        Ped _hitPed;
        public Ped HitPed { get { return _hitPed; } }

        Vehicle _hitVehicle;
        public Vehicle HitVehicle { get { return _hitVehicle; } }

        Prop _hitProp;
        public Prop HitProp { get { return _hitProp; } }

        SpawnPool sp = Core.Sp;
        Vector3 rawMovement;
        Camera theCam;
        bool found; // Used to forcibly stop the ProcessRaycastResult call once it's found what it was supposed to find.

        /// <summary>
        /// Prop found by nearness to the previous hit point; it stands in when the rays hit no
        /// prop.
        /// </summary>
        Prop _pseudoPropcast = null;

        public Raycaster()
        {
            theCam = World.RenderingCamera;
            // Starts five metres ahead of the player, so the first TryPseudo has a point to search
            // around.
            _hitLoc = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0, 5f, 0));
        }

        private EntityBase GetEntityBaseFromEntity(Entity ent)
        {
            // Returns the registered wrapper whose Ped or Vehicle equals ent; any other entity
            // type, or an unregistered one, gives null.
            if (ent is Ped)
            {
                for (int i = 0; i < sp.PedDict.Count; i++)
                {
                    if (sp.PedDict.ElementAt(i).Key.Ped == ent)
                    {
                        return sp.PedDict.ElementAt(i).Key;
                    }
                }

                return null;
            }
            else if (ent is Vehicle)
            {
                for (int i = 0; i < sp.VehDict.Count; i++)
                {
                    if (sp.VehDict.ElementAt(i).Key.Vehicle == ent)
                    {
                        return sp.VehDict.ElementAt(i).Key;
                    }
                }

                return null;
            }
            return null;
        }

        private void GetRaycastLoc()
        {
            // The end point lies 10000 units along the direction GetCoord derives from the camera
            // rotation.
            rawMovement = GameplayCamera.Position + (GetCoord(GameplayCamera.Rotation) * 10000.0f);
            rayres = World.Raycast(GameplayCamera.Position,
                                    rawMovement, IntersectOptions.Everything);
            
            // This ray is used only when the first finds nothing, because found stays set between
            // the two ProcessRaycastResult calls.
            rayresTwo = World.Raycast(GameplayCamera.Position,
                                    rawMovement, IntersectOptions.Map | IntersectOptions.Mission_Entities | (IntersectOptions)4 | IntersectOptions.Objects);

            // Hit fields are cleared on each update so an earlier hit does not linger.
            PropData.gotten = false;
            _hitPed = null;
            _hitProp = null;
            _hitVehicle = null;
            // Runs before this update's rays are processed, so it searches around the previous
            // update's hit location.
            TryPseudo();


            // found is reset before and after, so each update starts fresh.
            found = false;
            ProcessRaycastResult(rayres);
            ProcessRaycastResult(rayresTwo);
            found = false;
        }

        private void TryPseudo()
        {
            Prop[] props;
            props = World.GetNearbyProps(_hitLoc, 0.16f);
            // Exactly one prop within 0.16 m is needed; zero or several clear the fallback.
            if (props.Length == 1)
            {
                if (props[0] != null)
                {
                    _pseudoPropcast = props[0];
                }
                return;
            }
            _pseudoPropcast = null;
        }

        private void ProcessRaycastResult(RaycastResult result)
        {
            if (found) { return; }

            // A dead ped other than the player within 5 m wins at once and skips location and prop
            // handling; a farther dead ped falls through, and it is not stored because only live
            // peds are kept below.
            if (result.HitEntity != null && result.HitEntity is Ped &&
                result.HitEntity.IsDead && result.HitEntity != Game.Player.Character)
            {
                if (result.HitEntity.Position.DistanceTo(Game.Player.Character.Position) < 5)
                {
                    this.found = true;
                    this._hitEntity = result.HitEntity;
                    this._hitPed = result.HitEntity as Ped;
                    this._hitProp = null;
                    this._hitVehicle = null;
                    return;
                }
            }

            // Hit location and hit flag come from the last ray that gets past the early checks.
            _hitLoc = result.HitCoords;
            _isHitting = result.DitHitAnything;

            if (result.DitHitEntity) { _hitEntity = result.HitEntity; }
            else { _hitEntity = null; }

            if (result.HitEntity is Ped)
            {
                if (result.HitEntity != Game.Player.Character)
                {
                    if (result.HitEntity.IsAlive)
                    {
                        _hitPed = result.HitEntity as Ped;
                        found = true;
                    }
                }
            }
            else if (result.HitEntity is Vehicle)
            {
                _hitVehicle = result.HitEntity as Vehicle;
                found = true;
            }
            else if (result.HitEntity is Prop)
            {
                _hitProp = result.HitEntity as Prop;
                found = true;
            }
            else
            {
                _hitEntity = null;
                _hitProp = null;
                _hitPed = null;
                _hitVehicle = null;
            }

            // The proximity prop stands in when the ray did not hit a prop itself.
            if (_hitProp == null && _pseudoPropcast != null)
            {
                _hitProp = _pseudoPropcast;
                found = true;
            }

            if (_hitProp != null)
            {
                // A prop farther than 5 m from the player is dropped, and _propType keeps its
                // previous value.
                if (_hitProp.Position.DistanceTo(Game.Player.Character.Position) > 5)
                {
                    _hitProp = null; return;
                }

                // Whitelists are checked in this order and the first one containing the model hash
                // decides the type; a prop in none of them gets None.
                if (PropData.WhitelistedInteractables.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.Interact;
                    return;
                }
                else if (PropData.WhitelistedCarriableLoot.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.Pickup;
                    return;
                }
                else if (PropData.WhitelistedDrinks.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.Drink;
                    return;
                }
                else if (PropData.WhitelistedContainers.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.Container;
                    return;
                }
                else if (PropData.WhitelistedSalvagable.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.SalvagableOnly;
                    return;
                }
                else if (PropData.WhitelistedDecorative.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.DecorativeOnly;
                    return;
                }
                else if (PropData.WhitelistedRobcoTerminals.ContainsKey(_hitProp.Model.Hash))
                {
                    _propType = PropType.RobcoTerminal;
                    return;
                }
                _propType = PropType.None;
            }
        }

        private void PseudoPropcast()
        {
        } 

        public Vector3 DebugCamMovement()
        {
            // Same direction as the raycast, but only 1000 units out.
            Vector3 rawMovement = GameplayCamera.Position + (GetCoord(GameplayCamera.Rotation) * 1000f);
            return rawMovement;
        }

        bool _isHitting;
        public bool IsHitting { get { return _isHitting; } }

        FOPersonBase _hitPersonBase;
        public FOPersonBase HitPersonBase { get { return _hitPersonBase; } }
        FOVehicleBase _hitVehicleBase;
        public FOVehicleBase HitVehicleBase { get { return _hitVehicleBase; } }
        EntityBase _hitEntityBase;
        public EntityBase HitEntityBase { get { return _hitEntityBase; } }
        Entity _hitEntity;
        /// <summary>
        /// Returns the first ray's entity directly, not the _hitEntity field.
        /// </summary>
        public Entity HitEntity { get { return rayres.HitEntity; } }

        protected override void Update(int tick)
        {
            GetRaycastLoc();

            // Reset so the second ray is mapped only when the first does not resolve to a
            // registered person or vehicle.
            processed = false;
            ProcessEntityFromRaycastResult(rayres);
            ProcessEntityFromRaycastResult(rayresTwo);

            // SetFlavor receives null whenever this update left a hit entity recorded.
            if (_hitEntity != null) { Core.RadialController.SetFlavor(null); }
        }

        bool processed = false;

        private void ProcessEntityFromRaycastResult(RaycastResult result)
        {
            if (processed) { return; }

            if (result.HitEntity != null)
            {
                // An entity that maps to no wrapper, or to another EntityBase type, leaves
                // processed false, so the second ray gets its turn.
                _hitEntityBase = GetEntityBaseFromEntity(result.HitEntity);
                _hitPersonBase = null;
                _hitVehicleBase = null;

                if (_hitEntityBase is FOPersonBase)
                {
                    _hitPersonBase = _hitEntityBase as FOPersonBase;
                    _hitPersonBase.OnRaycast();

                    processed = true;
                    return;
                }
                else if (_hitEntityBase is FOVehicleBase)
                {
                    _hitVehicleBase = _hitEntityBase as FOVehicleBase;
                    _hitVehicleBase.OnRaycast();

                    processed = true;
                    return;
                }
            }
            else
            {
                // A ray with no entity clears all three wrapper references.
                _hitEntityBase = null;
                _hitPersonBase = null;
                _hitVehicleBase = null;
            }
        }

        /// <summary>
        /// Turns a rotation in degrees into a unit direction, with yaw from Z and pitch from X.
        /// Example: (0,0,0) gives (0,1,0); yaw 90 gives (-1,0,0); pitch 90 gives (0,0,1).
        /// </summary>
        Vector3 GetCoord(Vector3 rotation)
        {
            // Radians
            double yaw = rotation.Z * (Math.PI / 180);
            double pitch = rotation.X * (Math.PI / 180);

            float x = (float)(-Math.Sin(yaw) * Math.Abs(Math.Cos(pitch)));
            float y = (float)(Math.Cos(yaw) * Math.Abs(Math.Cos(pitch)));
            float z = (float)Math.Sin(pitch);

            return new Vector3(x, y, z);
        }

        public float DistanceOfHitLocToPlayer()
        {
            return Game.Player.Character.Position.DistanceTo(HitLoc);
        }

        FlavorComponent _genericPersonFlavor = new FlavorComponent("RayGenPersUNKNOWN", "", RGB.Default, "Press 'Z' to interact.");
        FlavorComponent _genericFlavor = new FlavorComponent("RayGenFlavUNKNOWN", "", RGB.Default, "Press 'Z' to interact.");
        public void InteractWithCrosshair()
        {
            // The same key closes an open dialogue menu instead of starting a new interaction.
            if (Core.Dialogue.InConversation)
            {
                Core.InputHandler.CancelDialogueMenu();
                return;
            }

            if (!Core.Dialogue.InConversation)
            {
                // Nothing happens while Core is busy, or on keyboard and mouse while the player is
                // still moving.
                if (Core.Busy) { return; }

                if (Core.InputSource == InputSource.KeyboardMouse && !Game.Player.Character.IsStopped) { return; }

                // Priority is ped, then a living vehicle, then prop. A ped with a registered
                // person opens a conversation; one without is passed to RaycastToWrappedEntity.
                if (_hitPed != null)
                {
                    if (_hitPersonBase != null)
                    {

                        if (!Core.Dialogue.InConversation)
                        {
                            Core.Dialogue.SetPlayerConversation(Core.Raycaster.HitPersonBase, true);
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        Core.Sp.RaycastToWrappedEntity(_hitPed);
                        return;
                    }
                }
                else if ((_hitVehicle != null) && _hitVehicle.IsAlive)
                {
                    // Registered vehicles have no crosshair action here.
                    if (_hitVehicleBase != null)
                    {
                        return;
                    }
                    else
                    {
                        Core.Sp.RaycastToWrappedEntity(_hitVehicle);
                        return;
                    }
                }
                else if (_hitProp != null)
                {
                    // Physics is activated for every prop interaction, before its type is checked.
                    Function.Call(Hash.ACTIVATE_PHYSICS, _hitProp);
                    if (_propType == PropType.Pickup)
                    {
                        // Broken pickups are refused with a hint to salvage instead.
                        if (Function.Call<bool>(Hash.HAS_OBJECT_BEEN_BROKEN, _hitProp))
                        {
                            UI.ShowSubtitle("~r~Item cannot be picked up!~s~ Item is damaged, or, part of a broken set." +
                                "\n~g~Press [B] to salvage!");
                            return;
                        }
                        else
                        {
                            if (Core.InputSource == InputSource.KeyboardMouse)
                            {
                                if (!Game.Player.Character.IsRunning || !Game.Player.Character.IsWalking)
                                {
                                    Core.Pipboy.AddItem(_hitProp);
                                }
                            }
                            else
                            {
                                Core.Pipboy.AddItem(_hitProp);
                            }
                        }
                    }
                    else if (_propType == PropType.Container)
                    {
                        // Containers go to the loot manager with the prop itself.
                        Core.LootManager.TryGetEntityInventory(_hitProp);
                    }
                    else if (_propType == PropType.Interact)
                    {
                        // No interaction for props yet.
                    }
                    else if (_propType == PropType.SalvagableOnly)
                    {
                        // Salvage calls AddItem with 1 and three times the rounded bounding-box
                        // volume, then deletes the prop. Example: 1 × 0.5 × 2 gives volume 1, so
                        // AddItem(1, 3); a 0.4 m cube rounds to 0 and gives 0.
                        Vector3 dims = _hitProp.Model.GetDimensions();
                        int volume = (int)Math.Round((dims.X * dims.Y * dims.Z));
                        Core.Pipboy.AddItem(1, volume * 3);
                        _hitProp.Delete();
                    }
                    return;
                }
            }
        }
    }
}
