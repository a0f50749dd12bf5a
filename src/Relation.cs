/*
 * Holds relationship group ids and sets how the groups treat one another. Three groups are created
 * by name when the class is first used; the rest are fixed ids. Initialize sets each pairing in
 * both directions. The player and Homies are companions, and Enemies hate both the player and
 * Homies. Homies and Cops hate each other, and ambients treat the player and Homies as ordinary
 * pedestrians.
 */
using GTA;

namespace Zalnovel
{
    public static class Relation
    {
        public static readonly int Player = 1862763509;
        /// <summary>
        /// These three call World.AddRelationshipGroup during static initialization, so touching
        /// any field of Relation creates the groups.
        /// </summary>
        public static readonly int Ambients = World.AddRelationshipGroup("gtafoAmbients");
        public static readonly int Homies = World.AddRelationshipGroup("gtafoHomies");
        public static readonly int Enemies = World.AddRelationshipGroup("gtafoEnemies");
        public static readonly int Cops = -1533126372;
        public static readonly int Gangmembers = -1033021910;
        public static readonly int LatinoGangsters = 296331235;
        public static readonly int MissionEnemySample = 749510654;
        public static readonly int PissedOffSoutherner = -1285976420;
        public static readonly int EnemyHomies = 1166638144;

        public static void Initialize()
        {
            //Set the relationships between groups.
            var player = Relation.Player;
            // Initialize fetches these ids again by name instead of reading the static fields.
            var ambients = World.AddRelationshipGroup("gtafoAmbients");
            var homies = World.AddRelationshipGroup("gtafoHomies");
            var enemies = World.AddRelationshipGroup("gtafoEnemies");
            var cops = Relation.Cops;
            // Each call sets how the first group treats the second, so every pairing is written
            // twice.
            World.SetRelationshipBetweenGroups(GTA.Relationship.Companion, player, homies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Companion, homies, player);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, player, enemies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, enemies, player);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, homies, enemies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, enemies, homies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, homies, cops);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Hate, cops, homies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Pedestrians, ambients, player);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Pedestrians, player, ambients);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Pedestrians, ambients, homies);
            World.SetRelationshipBetweenGroups(GTA.Relationship.Pedestrians, homies, ambients);
        }
        public static bool IsEnemy(int relationship)
        {
            // Only these six fixed ids count; the groups created by name, Enemies included, return
            // false.
            if (relationship == Relation.EnemyHomies ||
                relationship == Relation.Cops ||
                relationship == Relation.Gangmembers ||
                relationship == Relation.LatinoGangsters ||
                relationship == Relation.MissionEnemySample ||
                relationship == Relation.PissedOffSoutherner)
                return true;
            return false;
        }
    }
}
