/*
 * Spawns a vehicle of the given model near the player, placed according to the type
 * Shortcuts.GetVehicleType reports. Planes appear in the air ahead, and cars appear on a nearby
 * street at a random offset. Any other type is replaced by one fixed model placed in front of the
 * player.
 */
using System;
using GTA;
using GTA.Native;
using GTA.Math;
using Zalnovel;

namespace FalloutSanAndreas.Factories
{
    public static class Factory
    {
        public static Vehicle CreateVehicle(VehicleHash hash)
        {
            VehicleType type = Shortcuts.GetVehicleType(hash);

            if (type == VehicleType.Plane)
            {
                // 300 units ahead and 200 above in the player's own frame, facing heading
                // 127.4333.
                return World.CreateVehicle(hash, Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0, 300, 200)), 127.4333f);
            }
            else if (type == VehicleType.Car)
            {
                Random r = new Random(DateTime.Now.Millisecond);
                int choice = r.Next(0, 2);

                // Each axis gets an offset of 60 to 99 in either direction, since Next's upper
                // bound is exclusive, and the starting values are always overwritten. Seeding from
                // the clock's millisecond means two calls in the same millisecond get the same X
                // offset.
                float offsetX = -200;
                if (choice == 1)
                    offsetX = r.Next(-100, -60);
                else offsetX = r.Next(60, 100);

                // offsetY's sign comes from a second choice drawn from r2, so it need not match
                // offsetX's.
                Random r2 = new Random(DateTime.Now.Millisecond + DateTime.Now.Minute + 1);
                choice = r2.Next(0, 2);
                float offsetY = -100;
                if (choice == 1)
                    offsetY = r.Next(-100, -60);
                else offsetY = r.Next(60, 100);

                // The offset uses world axes, not the player's facing, and the result is moved to
                // the next street position found.
                return World.CreateVehicle(hash, World.GetNextPositionOnStreet(Game.Player.Character.Position + new Vector3(offsetX, offsetY, 0f)), 90);
            }
            else
                return World.CreateVehicle(new Model(-1700801569), World.GetNextPositionOnStreet(Game.Player.Character.GetOffsetInWorldCoords(Vector3.RelativeFront * 15f)));
        }
    }
}
