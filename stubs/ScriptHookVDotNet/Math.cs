// Stand-in for the game's scripting API (not the real library): the vector types of GTA.Math,
// written for the in-memory world of GTA.StandIn.
using System;

namespace GTA.Math
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 WorldUp
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        /// <summary>
        /// Forward in an entity's own frame (the +Y axis), as used with GetOffsetInWorldCoords.
        /// </summary>
        public static Vector3 RelativeFront
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public float DistanceTo(Vector3 other)
        {
            float dx = X - other.X;
            float dy = Y - other.Y;
            float dz = Z - other.Z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3 && (Vector3)obj == this;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.X, -a.Y, -a.Z);
        }

        public static Vector3 operator *(Vector3 a, float s)
        {
            return new Vector3(a.X * s, a.Y * s, a.Z * s);
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Quaternion
    {
        readonly float X;
        readonly float Y;
        readonly float Z;
        readonly float W;

        /// <summary>
        /// This constructor is private here, so Identity is the only quaternion that can be made,
        /// whereas the library's four-component constructor is public.
        /// </summary>
        Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static Quaternion Identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>
        /// The rotation axis; a rotation by nothing has no axis and gives the zero vector.
        /// </summary>
        public Vector3 Axis
        {
            get
            {
                float s = (float)System.Math.Sqrt(System.Math.Max(0f, 1f - W * W));
                if (s < 1e-6f)
                {
                    return Vector3.Zero;
                }
                return new Vector3(X / s, Y / s, Z / s);
            }
        }
    }
}
