/*
 * Each update scans peds within 100 units of the player. It keeps a raw list of those that are
 * alive, human, visible, in clear line of sight and not companions, and registers such peds with
 * Core.Preperson. CreateSelection turns the last raw list into a list sorted by distance from the
 * chosen ped or the player, marking non-persistent peds persistent; FinalizeSelection must follow
 * to undo that. The scan also turns the weapon object of some prone peds into a free prop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
    public class PossibleTargetManager : QuickUpdater
    {
        private Ped[] rawNearbys = null;
        /// <summary>
        /// Rebuilt on every update, so CreateSelection works from the most recent scan.
        /// </summary>
        private List<Ped> _rawList = new List<Ped>();
        private List<Ped> _nearbyPeds = new List<Ped>();
        /// <summary>
        /// Records the peds that CreateSelection marked persistent, so FinalizeSelection restores
        /// only those.
        /// </summary>
        private List<Ped> pedsToMakeUnpersistent = new List<Ped>();

        public List<Ped> NearbyPeds
        {
            get { return _nearbyPeds; }
        }

        private Ped vatsPed = null;
        private bool selectionRequested = false;

        public void SetVatsPed(Ped ped)
        {
            vatsPed = ped;
            selectionRequested = true;
        }

        private void GrabSelection()
        {
        }

        public void CreateSelection()
        {
            _nearbyPeds.Clear();
            // Peds that are already persistent are not recorded, so calling this twice before
            // FinalizeSelection does not record a ped twice.
            List<Ped> candidates = new List<Ped>(_rawList);
            for (int i = 0; i < candidates.Count; i++)
            {
                if (candidates[i].IsPersistent == false)
                {
                    pedsToMakeUnpersistent.Add(candidates[i]);
                    candidates[i].IsPersistent = true;
                }
                _nearbyPeds.Add(candidates[i]);
            }

            // ToList runs the lazy OrderBy at once, so distances use the positions at this call.
            // The chosen ped is never in the raw list, so it never appears in the selection.
            IEnumerable<Ped> ordered = null;
            if (vatsPed != null)
            {
                ordered = _nearbyPeds.OrderBy((Ped ped) => ped.Position.DistanceTo(vatsPed.Position));
            }
            else
            {
                ordered = _nearbyPeds.OrderBy((Ped ped) => ped.Position.DistanceTo(Game.Player.Character.Position));
            }
            _nearbyPeds = ordered.ToList();
        }

        public void FinalizeSelection()
        {
            for (int i = 0; i < pedsToMakeUnpersistent.Count; i++)
            {
                pedsToMakeUnpersistent[i].IsPersistent = false;
            }
            pedsToMakeUnpersistent.Clear();
        }

        /// <summary>
        /// Clears and refills the raw list from the nearby peds on every tick.
        /// </summary>
        protected override void Update(int tick)
        {
            _rawList.Clear();
            rawNearbys = World.GetNearbyPeds(Game.Player.Character, 100f);
            for (int i = 0; i < rawNearbys.Length; i++)
            {
                Function.Call(unchecked((Hash)0x476AE72C1D19D1A8), rawNearbys[i], false);
                Function.Call(unchecked((Hash)0xA9C8960E8684C1B5), rawNearbys[i], 0);
                // Applies to peds that are dead or pass the native check, that are prone, and that
                // still hold an existing weapon object.
                if (Function.Call<bool>(unchecked((Hash)0xD839450756ED5A80), rawNearbys[i]) || rawNearbys[i].IsDead)
                {
                    if (rawNearbys[i].Weapons.CurrentWeaponObject != null && rawNearbys[i].Weapons.CurrentWeaponObject.Exists() && rawNearbys[i].IsProne && rawNearbys[i].Weapons.CurrentWeaponObject != null)
                    {
                        // The ped is marked persistent while the prop is made, and its earlier
                        // persistence is restored afterwards.
                        bool wasPersistent = rawNearbys[i].IsPersistent;
                        rawNearbys[i].IsPersistent = true;
                        Vector3 rot = rawNearbys[i].Weapons.CurrentWeaponObject.Rotation;
                        Vector3 vel = rawNearbys[i].Weapons.CurrentWeaponObject.Velocity;
                        // A new prop with the weapon's model, position, rotation and velocity
                        // replaces the held weapon object, which is then deleted.
                        Prop prop = World.CreateProp(rawNearbys[i].Weapons.CurrentWeaponObject.Model, rawNearbys[i].Weapons.CurrentWeaponObject.Position, true, false);
                        prop.Velocity = vel;
                        prop.Rotation = rot;
                        rawNearbys[i].Weapons.CurrentWeaponObject.Delete();
                        rawNearbys[i].IsPersistent = wasPersistent;
                    }
                }
                bool companion = false;
                if (Shortcuts.LOSClear(rawNearbys[i]) && rawNearbys[i].IsAlive && rawNearbys[i].IsHuman && rawNearbys[i].IsVisible)
                {
                    FOPersonBase person = Core.Sp.GetPersonFromPed(rawNearbys[i]);
                    if (person != null)
                    {
                        // Questgivers and bodyguards count as companions and are left out of both
                        // the raw list and Preperson.
                        if (person.Relations.RelationshipWithPlayer == Relationship.Questgiver || person.Relations.RelationshipWithPlayer == Relationship.Bodyguard)
                        {
                            companion = true;
                        }
                    }
                    if (!companion)
                    {
                        if (rawNearbys[i] != vatsPed && rawNearbys[i].IsAlive && rawNearbys[i].Exists() && rawNearbys[i].IsVisible)
                        {
                            _rawList.Add(rawNearbys[i]);
                        }
                        // Every non-companion that passes the visibility checks is registered, the
                        // chosen ped included, even though it is kept out of the raw list.
                        Core.Preperson.AddPreperson(rawNearbys[i]);
                    }
                }
            }

            if (selectionRequested)
            {
                GrabSelection();
            }
            // The request flag is cleared on every tick, so a request lasts for only one update.
            selectionRequested = false;
        }
    }
}
