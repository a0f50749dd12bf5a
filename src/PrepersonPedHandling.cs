/*
 * Tracks hostile ambient peds that are not in Core.Sp.PedDict. PrepersonPedHandling keeps three
 * dictionaries keyed by ped handle: tracked hostile peds, greeting contexts for a first meeting,
 * and combat cooldowns. Each Preperson colours its optional compass marker by combat state. Once
 * its ped appears in PedDict, dies or no longer exists, the Preperson deletes the marker, removes
 * itself from the handler and unsubscribes from the global tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public class Preperson : QuickUpdater
    {
        PrepersonPedHandling handler;

        GTA.Ped ped;
        int handle;
        EntityMarker marker;

        public GTA.Ped Ped
        {
            get
            {
                return ped;
            }
        }
        internal bool _finished;

        public Preperson(GTA.Ped ped, int handle, EntityMarker marker, PrepersonPedHandling handler)
        {
            this.handler = handler;
            this.ped = ped;
            this.handle = handle;
            this.marker = marker;

            // The marker starts active and coloured as a stranger; Update recolours it later.
            if (marker != null)
            {
                marker.SetActive(true);
                marker.SetColor(Relationship.Stranger, CombatModifier.Normal);

            }
        }

        public bool GetMarkerExists()
        {
            if (marker == null)
            {
                return false;
            }
            return true;
        }

        public void Remove()
        {
            _finished = true;
        }
        protected override void Update(int tick)
        {
            if(marker != null)
            {
                // While the ped is in an enemy group, the marker shows whether it is fighting or
                // out of combat.
                if (!_finished && Relation.IsEnemy(ped.RelationshipGroup))
                {
                    if (ped.IsInCombat)
                    {
                        marker.SetColor(Relationship.Enemy, CombatModifier.Fighting);
                    }
                    else
                    {
                        marker.SetColor(Relationship.Enemy, CombatModifier.OutOfCombat);
                    }
                }
            }



            // Cleanup runs once the handle appears among PedDict's values, or the ped dies or no
            // longer exists.
            if (Core.Sp.PedDict.ContainsValue(handle) || ped.IsDead || !ped.Exists())
            {
                // _finished guards the cleanup so the marker is deleted, the handler entry
                // removed and the tick dropped only once.
                if (!_finished)
                {
                    if (marker != null)
                    {
                        Core.Compass.DeleteCompassMarker(marker);
                    }
                    handler.RemoveEmpty(this);
                    Core.GlobalTick.OnGlobalTick -= GlobalTick;
                    _finished = true;
                }
            }
            base.Update(tick);
        }



    }

    public class PrepersonPedHandling
    {
        public Dictionary<int, Preperson> Prepersons = new Dictionary<int, Preperson>();

        public Dictionary<int, FirstMeetContext> PrePeople = new Dictionary<int, FirstMeetContext>();

        public Dictionary<int, PedCombatCooldown> HostileCooldowners = new Dictionary<int, PedCombatCooldown>();



        public void RemoveEmpty(Preperson pp)
        {
            pp.Remove();
            if (Prepersons.ContainsKey(pp.Ped.Handle))
            {
                Prepersons.Remove(pp.Ped.Handle);
            }

            pp = null;
        }


        public void AddPreperson(GTA.Ped ped)
        {
            // Only peds that are not in PedDict, not already tracked and in an enemy group are
            // added, so repeated calls for the same ped add nothing.
            if(!Core.Sp.PedDict.ContainsValue(ped.Handle) && !Prepersons.ContainsKey(ped.Handle) && Relation.IsEnemy(ped.RelationshipGroup))
            {

                EntityMarker newMarker;

                // A marker is created only when both compass settings are on. Otherwise the
                // Preperson runs with a null marker.
                if(SettingsManager.UseCompass && SettingsManager.UseCompassAmbientMarkers)
                {
                    newMarker = new EntityMarker(ped);
                }
                else
                {
                    newMarker = null;
                }

                Prepersons.Add(ped.Handle, new Preperson(ped, ped.Handle, newMarker, this));
            }
        }


        /// <summary>
        /// Records the first context given for a ped. Later calls leave it unchanged and return
        /// false.
        /// </summary>
        public bool AddPreperson(GTA.Ped ped, FirstMeetContext context)
        {
            if (!PrePeople.ContainsKey(ped.Handle))
            {
                PrePeople.Add(ped.Handle, context);
                return true;
            }
            return false;
        }

        public bool IsPrepersonRegistered(GTA.Ped ped)
        {
            if(PrePeople.ContainsKey(ped.Handle))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Keeps one cooldown per handle; later calls for the same ped keep the first one.
        /// </summary>
        public void AddHostileCooldownGuy(GTA.Ped ped)
        {
            if (!HostileCooldowners.ContainsKey(ped.Handle))
            {
                PedCombatCooldown newCoolDown = new PedCombatCooldown(ped);
                HostileCooldowners.Add(ped.Handle, newCoolDown);
            }
        }

        /// <summary>
        /// Peds with no recorded context are greeted with NormalFriendlyIntroduction.
        /// </summary>
        public FirstMeetContext TryGetContextOfGreet(GTA.Ped ped)
        {
            FirstMeetContext context = FirstMeetContext.NormalFriendlyIntroduction;

            if (PrePeople.Keys.Contains(ped.Handle))
            {
                return PrePeople[ped.Handle];
            }
            return context;


        }
    }
}
