/*
 * Names the six body parts a value can refer to, with Head as zero.
 */
namespace Zalnovel
{
    public enum Limb
    {
        Head,
        Torso,
        LeftArm,
        RightArm,
        LeftLeg,
        RightLeg
    }
}
