// Stand-in for the game's scripting API (not the real library): the world's geometry — boxes,
// rays, sight, projection to the screen and explosions.
using System.Collections.Generic;
using System.Linq;
using GTA.Math;

namespace GTA.StandIn
{
    internal static class Geometry
    {
        /// <summary>The world is flat; the ground is at z = 0 everywhere.</summary>
        public const float GroundHeight = 0f;

        /// <summary>How far a ped sees, and the half-angle of its forward arc.</summary>
        const float SightRange = 60f;
        const float SightHalfAngle = 60f;

        const float ExplosionRadius = 10f;

        /// <summary>Streets run along every 50 m of X and of Y; sidewalks 6 m beside them.</summary>
        const float StreetSpacing = 50f;
        const float SidewalkOffset = 6f;

        public static float Distance2D(Vector3 a, Vector3 b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            return (float)System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>The heading (degrees, 0 = +Y, anticlockwise) of a direction.</summary>
        public static float HeadingOf(Vector3 d)
        {
            return (float)(System.Math.Atan2(-d.X, d.Y) * 180.0 / System.Math.PI);
        }

        /// <summary>A direction from pitch (X) and heading (Z) in degrees.</summary>
        public static Vector3 Direction(Vector3 rotation)
        {
            double yaw = rotation.Z * System.Math.PI / 180.0;
            double pitch = rotation.X * System.Math.PI / 180.0;
            return new Vector3((float)(-System.Math.Sin(yaw) * System.Math.Cos(pitch)), (float)(System.Math.Cos(yaw) * System.Math.Cos(pitch)), (float)System.Math.Sin(pitch));
        }

        /// <summary>The rotation (pitch X, heading Z) looking from one point to another.</summary>
        public static Vector3 LookRotation(Vector3 from, Vector3 to)
        {
            Vector3 d = to - from;
            float flat = (float)System.Math.Sqrt(d.X * d.X + d.Y * d.Y);
            float pitch = (float)(System.Math.Atan2(d.Z, flat) * 180.0 / System.Math.PI);
            return new Vector3(pitch, 0f, flat < 1e-5f ? 0f : HeadingOf(d));
        }

        /// <summary>An entity's box size; a corpse lies along its heading.</summary>
        public static Vector3 Box(Entity entity)
        {
            Vector3 size = GameWorld.Dimensions(entity.Model.Hash);
            if (entity is Ped && entity.IsDead)
            {
                return new Vector3(size.X, System.Math.Max(size.Y, size.Z), 0.4f);
            }
            return size;
        }

        public static Vector3 Centre(Entity entity)
        {
            return entity.Position + new Vector3(0f, 0f, Box(entity).Z / 2f);
        }

        /// <summary>Entities a ray or a line of sight can meet: those standing in the world by themselves.</summary>
        static IEnumerable<Entity> Solid()
        {
            return GameWorld.entities.Where(e => e.attachedTo == null);
        }

        /// <summary>
        /// Where along the segment (0..1) it enters the entity's box, or -1 when it misses or
        /// starts inside.
        /// </summary>
        public static float Enter(Entity entity, Vector3 from, Vector3 to)
        {
            Vector3 size = Box(entity);
            double h = -entity.Heading * System.Math.PI / 180.0;
            float sin = (float)System.Math.Sin(h);
            float cos = (float)System.Math.Cos(h);
            Vector3 a = ToLocal(from - entity.Position, sin, cos);
            Vector3 b = ToLocal(to - entity.Position, sin, cos);
            float[] min = { -size.X / 2f, -size.Y / 2f, 0f };
            float[] max = { size.X / 2f, size.Y / 2f, size.Z };
            float[] start = { a.X, a.Y, a.Z };
            float[] delta = { b.X - a.X, b.Y - a.Y, b.Z - a.Z };
            float enter = 0f;
            float leave = 1f;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (start[i] < min[i] || start[i] > max[i])
                {
                    inside = false;
                }
                if (System.Math.Abs(delta[i]) < 1e-9f)
                {
                    if (start[i] < min[i] || start[i] > max[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (min[i] - start[i]) / delta[i];
                float t2 = (max[i] - start[i]) / delta[i];
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                enter = System.Math.Max(enter, t1);
                leave = System.Math.Min(leave, t2);
                if (enter > leave)
                {
                    return -1f;
                }
            }
            return inside ? -1f : enter;
        }

        static Vector3 ToLocal(Vector3 v, float sin, float cos)
        {
            return new Vector3(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos, v.Z);
        }

        /// <summary>
        /// The nearest entity of the allowed kinds whose box the segment enters, else where the
        /// segment meets the ground (when the map is allowed), else nothing.
        /// </summary>
        public static RaycastResult Raycast(Vector3 from, Vector3 to, IntersectOptions options)
        {
            int flags = (int)options;
            Entity best = null;
            float bestT = float.MaxValue;
            foreach (Entity entity in Solid())
            {
                int kind = entity is Ped ? 4 : entity is Vehicle ? 2 : 16;
                if ((flags & kind) == 0)
                {
                    continue;
                }
                float t = Enter(entity, from, to);
                if (t >= 0f && t < bestT)
                {
                    best = entity;
                    bestT = t;
                }
            }
            if ((flags & 1) != 0 && from.Z > GroundHeight && to.Z <= GroundHeight)
            {
                float t = (from.Z - GroundHeight) / (from.Z - to.Z);
                if (t < bestT)
                {
                    best = null;
                    bestT = t;
                }
            }
            if (bestT == float.MaxValue)
            {
                return new RaycastResult(false, null, Vector3.Zero);
            }
            Vector3 hit = from + (to - from) * bestT;
            if (best == null)
            {
                hit.Z = GroundHeight;
            }
            return new RaycastResult(true, best, hit);
        }

        /// <summary>True when an entity other than the two given stands on the segment.</summary>
        public static bool Blocked(Vector3 from, Vector3 to, Entity a, Entity b)
        {
            foreach (Entity entity in Solid())
            {
                if (entity == a || entity == b)
                {
                    continue;
                }
                if (Enter(entity, from, to) >= 0f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether a living ped sees the target: within sight range, unblocked from its head to the
        /// target's head, and — when inFront — inside its forward arc.
        /// </summary>
        public static bool ClearLineOfSight(Entity viewer, Entity target, bool inFront)
        {
            Ped ped = viewer as Ped;
            if (viewer == null || target == null || !viewer.IsAlive || !target.Exists())
            {
                return false;
            }
            Vector3 eye = ped != null ? ped.GetBoneCoord(Bone.IK_Head) : Centre(viewer);
            Ped targetPed = target as Ped;
            Vector3 seen = targetPed != null ? targetPed.GetBoneCoord(Bone.IK_Head) : Centre(target);
            if (eye.DistanceTo(seen) > SightRange)
            {
                return false;
            }
            if (inFront)
            {
                Vector3 d = seen - eye;
                float flat = (float)System.Math.Sqrt(d.X * d.X + d.Y * d.Y);
                if (flat > 1e-3f)
                {
                    Vector3 forward = viewer.ForwardVector;
                    float cosine = (d.X * forward.X + d.Y * forward.Y) / flat;
                    if (cosine < System.Math.Cos(SightHalfAngle * System.Math.PI / 180.0))
                    {
                        return false;
                    }
                }
            }
            Entity carrierA = viewer.attachedTo ?? viewer;
            Entity carrierB = target.attachedTo ?? target;
            return !Blocked(eye, seen, carrierA, carrierB);
        }

        /// <summary>The living ped (other than the shooter) nearest the point within reach, and its bone nearest it.</summary>
        public static Ped NearestPed(Vector3 point, float reach, Ped shooter, out Bone bone)
        {
            Ped best = null;
            float bestDistance = reach;
            bone = Bone.IK_Root;
            foreach (Ped ped in GameWorld.entities.OfType<Ped>())
            {
                if (ped == shooter || ped.IsDead)
                {
                    continue;
                }
                foreach (Bone b in new[] { Bone.IK_Head, Bone.IK_Root, Bone.IK_L_Hand, Bone.IK_R_Hand, Bone.IK_L_Foot, Bone.IK_R_Foot })
                {
                    float distance = ped.GetBoneCoord(b).DistanceTo(point);
                    if (distance <= bestDistance)
                    {
                        best = ped;
                        bestDistance = distance;
                        bone = b;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// An explosion: every ped and vehicle within 10 m that is not invincible is hurt (less with
        /// distance, more with the damage scale) and pushed away; props in range break and fly.
        /// </summary>
        public static void Explode(Vector3 at, string type, float damageScale, bool audible, bool invisible, float cameraShake)
        {
            GameWorld.Record("explosion " + type + " at " + GameWorld.Format(at) + " scale " + damageScale.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + (audible ? "" : " silent") + (invisible ? " invisible" : ""));
            foreach (Entity entity in GameWorld.entities.ToList())
            {
                Vector3 centre = Centre(entity);
                float distance = centre.DistanceTo(at);
                if (distance > ExplosionRadius || entity.IsInvincible)
                {
                    continue;
                }
                float falloff = 1f - distance / ExplosionRadius;
                Prop prop = entity as Prop;
                if (prop != null)
                {
                    if (!prop.Broken)
                    {
                        prop.Broken = true;
                        GameWorld.Record("broken " + GameWorld.Name(prop));
                    }
                }
                else
                {
                    entity.Damage((int)System.Math.Ceiling(20f * damageScale * falloff));
                }
                if (entity.attachedTo == null)
                {
                    Vector3 away = distance < 0.01f ? new Vector3(0f, 0f, 1f) : (centre - at) * (1f / distance);
                    entity.ApplyForce((away + new Vector3(0f, 0f, 0.5f)) * (15f * falloff));
                    Ped ped = entity as Ped;
                    if (ped != null)
                    {
                        ped.Ragdoll(2000);
                    }
                }
            }
        }

        /// <summary>The camera the screen shows: the rendering camera, else the gameplay camera.</summary>
        public static Vector3 ViewPosition()
        {
            Camera camera = GameWorld.RenderingCamera;
            return camera != null && camera.Exists() ? camera.Position : GameplayCamera.Position;
        }

        static Vector3 ViewRotation(out float fov)
        {
            Camera camera = GameWorld.RenderingCamera;
            if (camera != null && camera.Exists())
            {
                fov = camera.FieldOfView;
                return camera.Rotation;
            }
            fov = GameplayCamera.FieldOfView;
            return GameplayCamera.Rotation;
        }

        /// <summary>
        /// Projects a point through the viewing camera (vertical field of view, 16:9) to screen
        /// fractions 0..1. False when it is behind the camera or off the screen.
        /// </summary>
        public static bool WorldToScreen(Vector3 point, out float x, out float y)
        {
            float fov;
            Vector3 rotation = ViewRotation(out fov);
            Vector3 forward = Direction(rotation);
            double yaw = rotation.Z * System.Math.PI / 180.0;
            Vector3 right = new Vector3((float)System.Math.Cos(yaw), (float)System.Math.Sin(yaw), 0f);
            Vector3 up = new Vector3(right.Y * forward.Z - right.Z * forward.Y, right.Z * forward.X - right.X * forward.Z, right.X * forward.Y - right.Y * forward.X);
            Vector3 d = point - ViewPosition();
            float depth = d.X * forward.X + d.Y * forward.Y + d.Z * forward.Z;
            x = -1f;
            y = -1f;
            if (depth <= 0.01f)
            {
                return false;
            }
            float tanHalf = (float)System.Math.Tan(fov / 2.0 * System.Math.PI / 180.0);
            float aspect = (float)GameWorld.ScreenWidth / GameWorld.ScreenHeight;
            float sx = (d.X * right.X + d.Y * right.Y + d.Z * right.Z) / depth;
            float sy = (d.X * up.X + d.Y * up.Y + d.Z * up.Z) / depth;
            x = 0.5f + sx / (2f * tanHalf * aspect);
            y = 0.5f - sy / (2f * tanHalf);
            return x >= 0f && x <= 1f && y >= 0f && y <= 1f;
        }

        public static Vector3 NextOnStreet(Vector3 position)
        {
            float nearestX = (float)System.Math.Round(position.X / StreetSpacing) * StreetSpacing;
            float nearestY = (float)System.Math.Round(position.Y / StreetSpacing) * StreetSpacing;
            if (System.Math.Abs(position.X - nearestX) <= System.Math.Abs(position.Y - nearestY))
            {
                return new Vector3(nearestX, position.Y, GroundHeight);
            }
            return new Vector3(position.X, nearestY, GroundHeight);
        }

        public static Vector3 NextOnSidewalk(Vector3 position)
        {
            Vector3 street = NextOnStreet(position);
            Vector3 side = street;
            if (street.X != position.X)
            {
                side.X += position.X >= street.X ? SidewalkOffset : -SidewalkOffset;
            }
            else
            {
                side.Y += position.Y >= street.Y ? SidewalkOffset : -SidewalkOffset;
            }
            return side;
        }
    }
}
