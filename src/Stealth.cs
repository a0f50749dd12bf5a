/*
 * Decides whether a ped notices the player. A ped whose person is the player's bodyguard never
 * does. A human ped does with a clear frontal line of sight, or, because && binds before ||, when
 * it is alive and within 5 units of a player who is not stealth-moving. A detecting ped in the
 * Enemies group is also passed to AddHostileCooldownGuy.
 */
using GTA;
using GTA.Native;

namespace Zalnovel
{
    public static class Stealth
    {
        public static bool DetectedPlayer(Ped ped)
        {
            bool playerStealthing = Function.Call<bool>(Hash.GET_PED_STEALTH_MOVEMENT, GTA.Game.Player.Character);
            if (Core.Sp.GetPersonFromPed(ped) != null && Core.Sp.GetPersonFromPed(ped).Relations.RelationshipWithPlayer == Relationship.Bodyguard) return false;
            if (ped.IsHuman && (Shortcuts.LOSClearFrontal(ped) || GTA.Game.Player.Character.Position.DistanceTo(ped.Position) < 5f && !playerStealthing && ped.IsAlive))
            {
                if (ped.RelationshipGroup == Relation.Enemies)
                    Core.Preperson.AddHostileCooldownGuy(ped);

                return true;
            }
            return false;
        }
    }
}
