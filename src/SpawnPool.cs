/*
 * Keeps the registry of wrapped game entities. _pedDict and _vehDict map each person or vehicle
 * wrapper to the handle of the game entity it wraps, so ContainsValue tells whether an entity is
 * already wrapped. Wrappers enter through FileForRegistration and leave through RemovalNotify or a
 * bulk clear. RaycastToWrappedEntity handles an entity picked by the raycaster: a dead ped opens
 * the loot window, a new living ped is wrapped and may start a conversation, and a new vehicle is
 * wrapped.
 */
using GTA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalnovel
{
    /// <summary>
    /// Player reference, outsider of these must be destroyed.
    /// </summary>
    public class SpawnPool
    {
        public Dictionary<FOPersonBase, int> PedDict
        {
            get
            {
                return _pedDict;
            }
        }
        public Dictionary<FOVehicleBase, int> VehDict
        {
            get
            {
                return _vehDict;
            }
        }

        public SpawnPool()
        {
            _pedDict = new Dictionary<FOPersonBase, int>();
            _vehDict = new Dictionary<FOVehicleBase, int>();

        }

        /// <summary>
        ///  Called by item when quiting scene. 2nd arg determines whether it is to
        ///  disappear
        /// </summary>
        public void RemovalNotify<T>(T item, bool disappear)
        {
            //Place into graveyard
            EntityBase itemCast = item as EntityBase;
            if (!disappear)
                GetDict(item, true).Add(item);
            //Remove from current list
            this.Unregister(itemCast);
            itemCast = null;

        }

        private void CreateVehicleWrapper(Vehicle veh)
        {
            if (!_vehDict.ContainsValue(veh.Handle))
            {
                new FOVehicle(veh);
            }
        }

        /// <summary>
        /// Opposite of RaycastToEntity.  Verifies
        /// if already wrapped by searching peddict.
        /// </summary>
        public FOPersonBase GetPersonFromPed(Ped ped)
        {
            // Scans the keys for one whose Ped equals the given ped, and returns null when none
            // matches, including when the pool is empty.
            for (int i = 0; i < PedDict.Count; i ++)
            {
                if (PedDict.ElementAt(i).Key.Ped == ped)
                {
                    return PedDict.ElementAt(i).Key; 
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps passed Entity.  Determines type.
        /// </summary>
        public void RaycastToWrappedEntity(Entity ent)
        {
            //Wrap person
            if (ent is Ped)
            {
                Ped ped = ent as Ped;
                // A dead ped is never wrapped: the loot window is asked for its inventory unless
                // the window is already open, and the method returns.
                if (ped.IsDead)
                {
                    if (!Core.LootManager.Visible)
                        Core.LootManager.TryGetEntityInventory(ent);
                    return;
                }

                //Check if already wrapped, don't double-wrap peds
                if (!_pedDict.ContainsValue(ped.Handle) && !ped.IsPlayer)
                {
                    // Reached only for a living, non-player ped whose handle is not yet a value in
                    // the pool; the new person becomes the conversation partner only if no
                    // conversation is running.
                    FOPerson person = new FOPerson(ped);
                    if (!Core.Dialogue.InConversation)
                    {
                        Core.Dialogue.SetPlayerConversation(person, true);
                    }
                }
            }
            if (ent is Vehicle)
            {
                Vehicle veh = ent as Vehicle;
                if (!VehDict.ContainsValue(veh.Handle))
                {
                    CreateVehicleWrapper(veh);
                }
            }
        }

        public Dictionary<FOVehicleBase, int> DrunkCars
        {
            get
            {
                return _drunkCars;
            }
        }

        #region Privates

        private List<T> GetDict<T>(T item, bool death)
        {
            Type type = item.GetType();
            if (type == typeof(FOPersonBase))
                return _pedDict as List<T>;
            if (type == typeof(FOVehicleBase))
                return _vehDict as List<T>;
            return null;
        }

        private Dictionary<FOPersonBase, int> _pedDict;
        private Dictionary<FOVehicleBase, int> _vehDict;
        private int _idTick;
        private Dictionary<FOVehicleBase, int> _drunkCars = new Dictionary<FOVehicleBase, int>();

        /// <summary>
        /// Clears all registered persons.
        /// </summary>
        public void GlobalDestroyAll(bool disappear)
        {
            // Only the person pool is passed, so registered vehicles stay in place.
            DestroyAllOfType(_pedDict, disappear);
        }

        /// <summary>
        /// Adds to given pool.  Called by constructor.
        /// </summary>
        public void FileForRegistration(EntityBase item)
        {
            Register(item);
        }

        /// <summary>
        /// Each wrapper is its own key, with its entity's handle as the value; Dictionary.Add
        /// throws if the same wrapper is registered twice.
        /// </summary>
        private void Register(EntityBase item)
        {
            if (item is FOPersonBase)
            {
                FOPersonBase person = item as FOPersonBase;
                _pedDict.Add(person, person.Ped.Handle);
            }
            if (item is FOVehicleBase)
            {
                FOVehicleBase car = item as FOVehicleBase;
                _vehDict.Add(car, car.Vehicle.Handle);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type; removing a wrapper that is not registered does nothing.
        /// </summary>
        private void Unregister<T>(T item)
        {
            if (item is FOPersonBase)
                _pedDict.Remove(item as FOPersonBase);
            else if (item is FOVehicleBase)
                _vehDict.Remove(item as FOVehicleBase);
        }

        /// <summary>
        /// Same linear scan as GetPersonFromPed, but it only answers whether a match exists.
        /// </summary>
        public bool IsPedRegistered(Ped ped)
        {
            for (int i = 0; i < _pedDict.Count; i ++)
            {
                if (ped == _pedDict.ElementAt(i).Key.Ped)
                {
                    return true;
                }
            }
            return false;
        }

        private void DestroyAllOfType<T>(Dictionary<T, int> list, bool disappear)
        {
            foreach (T item in list.Keys)
            {
                EntityBase entity = item as EntityBase;
                if (!disappear)
                    GetDict(entity, true).Add(entity);
            }
            // The pool is cleared in one call after the loop, because removing keys while
            // enumerating them would throw.
            list.Clear();
        }
        #endregion

        /// <summary>
        /// Every read increments the counter first, so successive reads return 1, 2, 3 and so on.
        /// </summary>
        public int IdTick
        {
            get
            {
                _idTick ++;
                return _idTick;
            }
        }

        /// <summary>
        /// Assumes that the person's vehicle belongs to them.  Deletes vehicle.
        /// </summary>
        public void DestroyWholeFOVehicle(Membership membership, DeathEventArgs args)
        {
            // Passengers are read from an array copy, so the loop is unaffected if Destruct
            // changes RegisteredPassengers; the driver and then the vehicle follow, all with the
            // same args.
            foreach (FOPerson person in membership.RegisteredPassengers.ToArray()) 
                person.Destruct(this, args);
            membership.Driver.Destruct(this, args);
            membership.FOVehicle.Destruct(this, args);
        }

        /// <summary>
        /// Builds a new FOPerson for the driver-seat ped without looking in the pool first; returns
        /// null when GetPedOnSeat gives null.
        /// </summary>
        public FOPerson WorldDriverToPerson(Vehicle veh)
        {
            if (veh.GetPedOnSeat(VehicleSeat.Driver) != null)
            {
                return new FOPerson(veh.GetPedOnSeat(VehicleSeat.Driver));
            }
            return null;
        }
    }
}
