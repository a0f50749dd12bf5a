/*
 * Names vehicle kinds; None comes last, so Boat is the zero default.
 */
namespace Zalnovel
{
    public enum VehicleType
    {
        Boat,
        Submersible,
        Plane,
        Heli,
        Car,
        Train,
        Bike,
        Bicycle,
        Quadbike,
        None
    }
}
