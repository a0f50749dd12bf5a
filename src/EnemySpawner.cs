/*
 * Spawns packs of five characters at a point, either at ground height or three units below it.
 * Prisoners are armed, wander, and get a card offering partnership, a fight or a goodbye. Dogs
 * join the Homies relationship group. Both kinds go into one shared list, which the prisoner
 * spawner prunes of dead or missing members and uses to limit how many it adds.
 */
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public class EnemySpawner
    {
        /// <summary>
        /// With belowGround set, the spawn height is 3 units below the ground height at loc.
        /// </summary>
        public void CreateBunchaEnemiesAtLoc(Vector3 loc, bool belowGround)
        {
            float ground = World.GetGroundHeight(new Vector2(loc.X, loc.Y));
            if (belowGround == true)
            {
                ground -= 3f;
            }
            Vector3 spawnLoc = new Vector3(loc.X, loc.Y, ground);
            // Dead or deleted members leave the list, so only living ones count below.
            prisoners.RemoveAll(fp => fp.Ped.IsDead || !fp.Ped.Exists());
            // Prisoners are added only while fewer than 30 living members are listed, and the loop
            // stops once more than 15 are. With 14 listed, two are added (14 to 15 to 16) and the
            // third pass breaks.
            if (prisoners.Count < 30)
            {
                for (int i = 0; i < packSize; i++)
                {
                    if (prisoners.Count > 15)
                    {
                        break;
                    }
                    // Each member is placed i units further along Y, so a pack of five spans 0 to
                    // 4 units from the spawn point.
                    Ped p = World.CreatePed(new Model(PedHash.Prisoner01SMY), spawnLoc + new Vector3(0f, i, 0f));
                    p.Weapons.Give(WeaponHash.AssaultRifle, 999999, true, true);
                    FOPerson fp = new FOPerson(p);
                    prisoners.Add(fp);
                    fp.Ped.Task.WanderAround();
                    fp.Convo.Card.Set("Glad to finally be out of that shithole.", VoiceReaction.CHAT_STATE, "If you're willing to risk winding up back in there, I've got some work for you.", new Choice(fp.Convo.ReluctantPartnership),
                      "Guess what?  I've got a clip of bullets with you and your pals' names on them.", new Choice(fp.Convo.PissOff), "Just passing through.", new Choice(fp.Convo.Cancel));
                }
            }
        }

        public static string[] WanderingPrisonerIntro = new string[] { "Glad to finally be out of that shithole.", "Had a life sentence.  Yet here I am, free." };

        /// <summary>
        /// Prisoners and dogs share this list, so living dogs count toward the prisoner limit.
        /// </summary>
        private List<FOPerson> prisoners = new List<FOPerson>();

        private int packSize = 5;

        public void CreateBunchaAlliedDogs(Vector3 loc, bool belowGround)
        {
            float ground = World.GetGroundHeight(new Vector2(loc.X, loc.Y));
            if (belowGround == true)
            {
                ground -= 3f;
            }
            Vector3 spawnLoc = new Vector3(loc.X, loc.Y, ground);
            // Dogs ignore the limit and the pruning, and all five appear at the same point.
            for (int i = 0; i < packSize; i++)
            {
                Ped p = World.CreatePed(new Model(PedHash.Chop), spawnLoc);
                FOPerson fp = new FOPerson(p);
                prisoners.Add(fp);
                fp.Ped.RelationshipGroup = Relation.Homies;
                Function.Call(Hash.SET_PED_FLEE_ATTRIBUTES, fp.Ped, 0, 0);
                Function.Call(Hash.SET_PED_COMBAT_ATTRIBUTES, fp.Ped, 46, 1);
            }
        }
    }
}
