// Stand-in for the game's scripting API (not the real library): the world's static entry points,
// blips and cameras, over the in-memory world of GTA.StandIn.
using System;
using System.Linq;
using GTA.Math;
using GTA.StandIn;

namespace GTA
{
    public static class World
    {
        public static Camera RenderingCamera
        {
            get { return GameWorld.RenderingCamera; }
            set
            {
                if (value != null)
                {
                    value.IsActive = true;
                }
                GameWorld.RenderingCamera = value;
            }
        }

        public static int AddRelationshipGroup(string name)
        {
            return GameWorld.AddGroup(name);
        }

        /// <summary>Sets how the first group treats the second.</summary>
        public static void SetRelationshipBetweenGroups(Relationship relationship, int group1, int group2)
        {
            GameWorld.SetRelationship(relationship, group1, group2);
        }

        public static Blip CreateBlip(Vector3 position)
        {
            return GameWorld.AddBlip(position, 1);
        }

        public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fov)
        {
            Camera camera = new Camera(position, rotation, fov);
            GameWorld.cameras.Add(camera);
            return camera;
        }

        public static void DestroyAllCameras()
        {
            GameWorld.cameras.Clear();
            GameWorld.RenderingCamera = null;
        }

        public static Ped CreatePed(Model model, Vector3 position)
        {
            return GameWorld.CreatePed(model, position);
        }

        /// <summary>A ped of a human model picked at random.</summary>
        public static Ped CreateRandomPed(Vector3 position)
        {
            PedHash[] humans = ((PedHash[])Enum.GetValues(typeof(PedHash))).Where(h => GameWorld.KindOf(unchecked((int)h)) == ModelKind.Human).ToArray();
            PedHash pick = humans[GameWorld.Random.Next(humans.Length)];
            return GameWorld.CreatePed(new Model(pick), position, (float)(GameWorld.Random.NextDouble() * 360.0));
        }

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading = 0f)
        {
            return GameWorld.CreateVehicle(model, position, heading);
        }

        public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround)
        {
            if (placeOnGround)
            {
                // The prop goes to the one fixed Geometry.GroundHeight, not onto the surface under
                // its X and Y as in the game.
                position.Z = Geometry.GroundHeight;
            }
            Prop prop = GameWorld.CreateProp(model, position);
            prop.FreezePosition = !dynamic;
            return prop;
        }

        public static float GetDistance(Vector3 origin, Vector3 destination)
        {
            return origin.DistanceTo(destination);
        }

        /// <summary>
        /// Every point gets the same fixed Geometry.GroundHeight in this stub, whatever its
        /// position. The game gives the height of the ground under the point.
        /// </summary>
        public static float GetGroundHeight(Vector2 position)
        {
            return Geometry.GroundHeight;
        }

        public static float GetGroundHeight(Vector3 position)
        {
            return Geometry.GroundHeight;
        }

        public static Vector3 GetNextPositionOnStreet(Vector3 position)
        {
            return Geometry.NextOnStreet(position);
        }

        public static Vector3 GetNextPositionOnSidewalk(Vector3 position)
        {
            return Geometry.NextOnSidewalk(position);
        }

        /// <summary>Peds within the radius of the ped, nearest first, the ped itself left out.</summary>
        public static Ped[] GetNearbyPeds(Ped ped, float radius)
        {
            return Nearby<Ped>(ped.Position, radius, ped);
        }

        public static Ped[] GetNearbyPeds(Vector3 position, float radius)
        {
            return Nearby<Ped>(position, radius, null);
        }

        public static Vehicle[] GetNearbyVehicles(Ped ped, float radius)
        {
            return Nearby<Vehicle>(ped.Position, radius, null);
        }

        public static Prop[] GetNearbyProps(Vector3 position, float radius)
        {
            return Nearby<Prop>(position, radius, null);
        }

        static T[] Nearby<T>(Vector3 position, float radius, Entity except) where T : Entity
        {
            return GameWorld.entities.OfType<T>()
                .Where(e => e != except && e.Position.DistanceTo(position) <= radius)
                .OrderBy(e => e.Position.DistanceTo(position))
                .ToArray();
        }

        public static RaycastResult Raycast(Vector3 source, Vector3 target, IntersectOptions options)
        {
            return Geometry.Raycast(source, target, options);
        }
    }

    public sealed class RaycastResult
    {
        internal RaycastResult(bool hit, Entity entity, Vector3 coords)
        {
            DitHitAnything = hit;
            HitEntity = entity;
            HitCoords = coords;
        }

        public bool DitHitAnything { get; }
        public bool DitHitEntity { get { return HitEntity != null; } }
        public Entity HitEntity { get; }
        public Vector3 HitCoords { get; }
    }

    public sealed class Blip
    {
        internal Blip(int handle, Vector3 position, int infoType)
        {
            Handle = handle;
            Position = position;
            InfoType = infoType;
            Scale = 1f;
        }

        internal int Handle { get; }
        public Vector3 Position { get; set; }
        public BlipColor Color { get; set; }
        public float Scale { get; set; }
        public bool IsFlashing { get; set; }

        /// <summary>The blip's info type; 4 is the map waypoint.</summary>
        internal int InfoType { get; }

        internal bool Exists()
        {
            return GameWorld.blips.Contains(this);
        }

        public void Remove()
        {
            GameWorld.blips.Remove(this);
        }
    }

    public sealed class Camera
    {
        Vector3 rotation;
        Vector3? pointAt;
        Ped pointAtPed;
        Bone pointAtBone;

        internal Camera(Vector3 position, Vector3 rotation, float fov)
        {
            Position = position;
            this.rotation = rotation;
            FieldOfView = fov;
        }

        public Vector3 Position { get; set; }
        public float FieldOfView { get; set; }
        public bool IsActive { get; set; }
        public float NearDepthOfField { get; set; }
        public float FarDepthOfField { get; set; }
        public float DepthOfFieldStrength { get; set; }

        /// <summary>While pointing, the rotation that looks from the camera at the target.</summary>
        public Vector3 Rotation
        {
            get
            {
                Vector3? target = Target();
                return target.HasValue ? Geometry.LookRotation(Position, target.Value) : rotation;
            }
            set { rotation = value; }
        }

        public bool Exists()
        {
            return GameWorld.cameras.Contains(this);
        }

        public void PointAt(Vector3 target)
        {
            pointAtPed = null;
            pointAt = target;
        }

        /// <summary>Follows a bone of the ped, moved by the offset.</summary>
        public void PointAt(Ped ped, int boneIndex, Vector3 offset)
        {
            pointAtPed = ped;
            pointAtBone = (Bone)boneIndex;
            pointAt = offset;
        }

        public void StopPointing()
        {
            rotation = Rotation;
            pointAt = null;
            pointAtPed = null;
        }

        Vector3? Target()
        {
            if (pointAtPed != null && pointAt.HasValue)
            {
                return pointAtPed.GetBoneCoord(pointAtBone) + pointAt.Value;
            }
            return pointAt;
        }
    }

    /// <summary>
    /// The game's own camera: behind and above the player, looking along the player's heading
    /// (plus RelativeHeading) and down at the ground GameWorld.AimDistance metres ahead, so the
    /// crosshair ray meets what stands in front of the player.
    /// </summary>
    public static class GameplayCamera
    {
        const float Behind = 1f;
        const float Above = 2.8f;

        public static float FieldOfView
        {
            // This is a fixed 50 in this stub. ScriptHookVDotNet reads the live gameplay camera's
            // field of view.
            get { return 50f; }
        }

        public static float RelativeHeading
        {
            get { return GameWorld.CameraRelativeHeading; }
            set { GameWorld.CameraRelativeHeading = value; }
        }

        public static Vector3 Position
        {
            get
            {
                Vector3 flat = Flat();
                return GameWorld.Player.Character.Position - flat * Behind + new Vector3(0f, 0f, Above);
            }
        }

        /// <summary>Pitch (X, negative looks down) and heading (Z), in degrees.</summary>
        public static Vector3 Rotation
        {
            get
            {
                Vector3 aim = GameWorld.Player.Character.Position + Flat() * GameWorld.AimDistance;
                aim.Z = Geometry.GroundHeight;
                Vector3 look = Geometry.LookRotation(Position, aim);
                return new Vector3(look.X, 0f, Yaw());
            }
        }

        public static void Shake(CameraShake shakeType, float amplitude)
        {
            // This only stores and records the shake type and amplitude. Nothing here moves or
            // shakes the camera, unlike the game.
            GameWorld.CameraShake = shakeType + " " + amplitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            GameWorld.Record("camera shake " + GameWorld.CameraShake);
        }

        public static void StopShaking()
        {
            if (GameWorld.CameraShake != null)
            {
                GameWorld.CameraShake = null;
                GameWorld.Record("camera shake stopped");
            }
        }

        static float Yaw()
        {
            float yaw = GameWorld.Player.Character.Heading + GameWorld.CameraRelativeHeading;
            return ((yaw % 360f) + 360f) % 360f;
        }

        static Vector3 Flat()
        {
            double yaw = Yaw() * System.Math.PI / 180.0;
            return new Vector3((float)-System.Math.Sin(yaw), (float)System.Math.Cos(yaw), 0f);
        }
    }
}
