/*
 * Helps VATS step through a ped's limbs and find where each one is. CycleLimb steps by the limb's
 * integer value and wraps within 0 to 5. GetNextLimb follows its own switch order, so the two
 * orders need not match.
 */
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public static class VatsInfo
    {
        public static Limb CycleLimb(Limb limb, bool next)
        {
            int index = (int)limb;
            if (next)
            {
                index++;
                // Wraps forward, so 5 becomes 0; going back, 0 becomes 5.
                if (index > 5) index = 0;
            } else
            {
                index--;
                if (index < 0) index = 5;
            }
            return (Limb)index;
        }
        public static Limb GetNextLimb(Limb limb)
        {
            {
                // Order is Head, LeftArm, RightArm, LeftLeg, RightLeg, Torso, then back to Head;
                // any other value restarts at Head.
                switch (limb)
                {
                    default:
                        return Limb.Head;
                    case Limb.Head:
                        return Limb.LeftArm;
                    case Limb.LeftArm:
                        return Limb.RightArm;
                    case Limb.RightArm:
                        return Limb.LeftLeg;
                    case Limb.LeftLeg:
                        return Limb.RightLeg;
                    case Limb.RightLeg:
                        return Limb.Torso;
                    case Limb.Torso:
                        return Limb.Head;

                }
            }
        }
        public static Vector3 GetLimbsLoc(Ped ped, Limb limb)
        {
            {
                // Torso and any unlisted limb both resolve to the IK root bone; arms and legs use
                // the hand and foot bones.
                switch (limb)
                {
                    default:
                        return ped.GetBoneCoord(Bone.IK_Root);
                    case Limb.Head:
                        return ped.GetBoneCoord(Bone.IK_Head);
                    case Limb.LeftArm:
                        return ped.GetBoneCoord(Bone.IK_L_Hand);
                    case Limb.RightArm:
                        return ped.GetBoneCoord(Bone.IK_R_Hand);
                    case Limb.LeftLeg:
                        return ped.GetBoneCoord(Bone.IK_L_Foot);
                    case Limb.RightLeg:
                        return ped.GetBoneCoord(Bone.IK_R_Foot);
                    case Limb.Torso:
                        return ped.GetBoneCoord(Bone.IK_Root);
                }
            }
        }
    }
}
