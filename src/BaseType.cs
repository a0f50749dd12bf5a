/*
 * Classifies an entity as a person, vehicle or prop, with None as a fourth option.
 */
using GTA;

namespace Zalnovel
{
    public enum BaseType
    {
        Person,
        Vehicle,
        Prop,
        None
    }
}
