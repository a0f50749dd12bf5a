/*
 * Pairs a ped with one of its limbs; Health reads the ped's live health.
 */
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public struct PedToBone
    {
        public Ped Ped;
        public Limb Limb;
        public string Name;
        public int Health => Ped.Health;
        public bool WasPersistent;
    }
}
