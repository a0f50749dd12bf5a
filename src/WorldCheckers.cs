/*
 * Runs a theft check on each Pipboy item pickup. It scans peds within 25 units of the player,
 * skipping peds already registered as prepersons and registered bodyguards or questgivers. Once
 * one ped detects the player, every later eligible ped in the same scan is treated as a witness.
 * Each witness that AddPreperson accepts is registered; registered people become enemies, and
 * non-persistent peds flee or fight. If any witness was accepted, a warning is shown and the
 * wanted level is raised to at least 1.
 */
using GTA;
using System;

namespace Zalnovel
{
    public class WorldEventArgs : EventArgs
    {
        public bool WasCaughtStealing;
    }

    /// <summary>
    /// Class designed to gather world info, and check against it for certain game reactions.
    /// Relay's World Information. (NPC's stealing, obvious.  )
    /// </summary>
    public class WorldCheckers
    {
        public WorldCheckers()
        {
            // Core.Pipboy must exist before this constructor runs.
            Core.Pipboy.OnItemPickup += this.CheckIfCaughtStealing;
        }

        /// <summary>
        /// Once set during a scan, later peds skip the detection test, but peds earlier in the
        /// array are not revisited. The flag is reset at the end of each check.
        /// </summary>
        private bool alerted = false;

        private void CheckIfCaughtStealing(object sender, EventArgs e)
        {
            var WorldPeds = World.GetNearbyPeds(Game.Player.Character, 25);

            if (WorldPeds != null)
            {
                for (int i = 0; i < WorldPeds.Length; i++)
                {
                    bool exempt = false;

                    // Peds already registered as prepersons are left out of the scan entirely.
                    if (!Core.Preperson.IsPrepersonRegistered(WorldPeds[i]))
                    {
                        // Null for peds not tracked by the spawn pool; those are never exempt.
                        FOPersonBase registeredPed = Core.Sp.GetPersonFromPed(WorldPeds[i]);

                        if (registeredPed != null)
                        {
                            if (registeredPed.Relations.RelationshipWithPlayer == Relationship.Bodyguard ||
                                registeredPed.Relations.RelationshipWithPlayer == Relationship.Questgiver)
                            {
                                exempt = true;
                            }

                        }

                        if (!exempt)
                        {
                            if (Stealth.DetectedPlayer(WorldPeds[i]) || alerted)
                            {
                                // The ped's reaction and the alerted flag apply only when
                                // AddPreperson returns true.
                                if (Core.Preperson.AddPreperson(WorldPeds[i], FirstMeetContext.CaughtStealing))
                                {
                                    if (registeredPed != null && 
                                        registeredPed.Relations.RelationshipWithPlayer != Relationship.Enemy)
                                    {
                                        registeredPed.Relations.SetNewRelationship(Relationship.Enemy);
                                        registeredPed.Convo.SetCardTo(FirstMeetContext.CaughtStealing);

                                    }
                                    // Persistent peds keep their current tasks and only have their
                                    // relationship changed.
                                    if (!WorldPeds[i].IsPersistent)
                                    {
                                        WorldPeds[i].Task.ClearAll();
                                        // Peds from an enemy relationship group attack the player;
                                        // all others flee.
                                        if (!Relation.IsEnemy(WorldPeds[i].RelationshipGroup))
                                        {
                                            WorldPeds[i].Task.ReactAndFlee(Game.Player.Character);
                                        }
                                        else
                                        {
                                            WorldPeds[i].Task.FightAgainst(Game.Player.Character, 9999);
                                        }
                                    }
                                    alerted = true;
                                   

                                }
                            }
                        }
                    }
                }
            }
            if (alerted)
            {
                CaughtStealing();
            }

            // Resetting here keeps one pickup's detection from carrying into the next.
            alerted = false;

        }

        private void CaughtStealing()
        {
            UI.ShowSubtitle("~r~WARNING~s~: You were caught stealing.");
            // A wanted level of 1 or higher is left untouched; only a level of 0 is raised to 1.
            if (Game.Player.WantedLevel < 1)
            {
                Game.Player.WantedLevel = 1;
            }

        }


    }
}
