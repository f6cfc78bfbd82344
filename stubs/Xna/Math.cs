// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework): XNA has no build that runs under
// Mono on Linux, so this plain replacement holds only the members the two programs call.
// The math types compute for real with XNA's conventions (right-handed, row vectors, v * M) and
// hand the work on to System.Numerics, which follows the same conventions.
using System;
using Num = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float value)
        {
            X = value;
            Y = value;
        }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void Normalize()
        {
            Num.Vector2 n = Num.Vector2.Normalize(new Num.Vector2(X, Y));
            X = n.X;
            Y = n.Y;
        }

        public static Vector2 operator -(Vector2 value)
        {
            return new Vector2(-value.X, -value.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2 operator *(Vector2 value, float scale)
        {
            return new Vector2(value.X * scale, value.Y * scale);
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float value)
        {
            X = value;
            Y = value;
            Z = value;
        }

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(0f); } }
        public static Vector3 One { get { return new Vector3(1f); } }
        public static Vector3 UnitX { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 UnitY { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 Up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 Backward { get { return new Vector3(0f, 0f, 1f); } }

        public float Length()
        {
            return ToNumerics().Length();
        }

        public void Normalize()
        {
            this = FromNumerics(Num.Vector3.Normalize(ToNumerics()));
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return FromNumerics(Num.Vector3.Cross(a.ToNumerics(), b.ToNumerics()));
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return Num.Vector3.Dot(a.ToNumerics(), b.ToNumerics());
        }

        public static Vector3 Transform(Vector3 position, Matrix matrix)
        {
            return FromNumerics(Num.Vector3.Transform(position.ToNumerics(), matrix.ToNumerics()));
        }

        public static void Transform(ref Vector3 position, ref Matrix matrix, out Vector3 result)
        {
            result = Transform(position, matrix);
        }

        /// <summary>
        /// Applies the matrix without its translation, as for a direction.
        /// </summary>
        public static void TransformNormal(ref Vector3 normal, ref Matrix matrix, out Vector3 result)
        {
            result = FromNumerics(Num.Vector3.TransformNormal(normal.ToNumerics(), matrix.ToNumerics()));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        }

        public static Vector3 operator *(Vector3 value, float scale)
        {
            return new Vector3(value.X * scale, value.Y * scale, value.Z * scale);
        }

        public static Vector3 operator *(float scale, Vector3 value)
        {
            return value * scale;
        }

        public static Vector3 operator /(Vector3 value, float divider)
        {
            return new Vector3(value.X / divider, value.Y / divider, value.Z / divider);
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
            return obj is Vector3 && this == (Vector3)obj;
        }

        public override int GetHashCode()
        {
            return ToNumerics().GetHashCode();
        }

        internal Num.Vector3 ToNumerics()
        {
            return new Num.Vector3(X, Y, Z);
        }

        internal static Vector3 FromNumerics(Num.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(Vector3 value, float w)
        {
            X = value.X;
            Y = value.Y;
            Z = value.Z;
            W = w;
        }
    }

    /// <summary>
    /// Row-major 4x4 matrix used with row vectors (v * M), laid out as System.Numerics.Matrix4x4.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity { get { return FromNumerics(Num.Matrix4x4.Identity); } }

        public Vector3 Up { get { return new Vector3(M21, M22, M23); } }
        public Vector3 Forward { get { return new Vector3(-M31, -M32, -M33); } }
        public Vector3 Backward { get { return new Vector3(M31, M32, M33); } }
        public Vector3 Translation { get { return new Vector3(M41, M42, M43); } }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return FromNumerics(Num.Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(), cameraUpVector.ToNumerics()));
        }

        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNearPlane, float zFarPlane)
        {
            return FromNumerics(Num.Matrix4x4.CreateOrthographicOffCenter(left, right, bottom, top, zNearPlane, zFarPlane));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return FromNumerics(Num.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }

        public static Matrix CreateRotationX(float radians)
        {
            return FromNumerics(Num.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return FromNumerics(Num.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return FromNumerics(Num.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateScale(Vector3 scales)
        {
            return FromNumerics(Num.Matrix4x4.CreateScale(scales.ToNumerics()));
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return FromNumerics(Num.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        /// <summary>
        /// A singular matrix gives a matrix of NaN, as System.Numerics does.
        /// </summary>
        public static Matrix Invert(Matrix matrix)
        {
            Num.Matrix4x4 result;
            Num.Matrix4x4.Invert(matrix.ToNumerics(), out result);
            return FromNumerics(result);
        }

        public static Matrix Multiply(Matrix a, Matrix b)
        {
            return FromNumerics(Num.Matrix4x4.Multiply(a.ToNumerics(), b.ToNumerics()));
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return Multiply(a, b);
        }

        internal Num.Matrix4x4 ToNumerics()
        {
            return new Num.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }

        internal static Matrix FromNumerics(Num.Matrix4x4 m)
        {
            return new Matrix
            {
                M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14,
                M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
                M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34,
                M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44
            };
        }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }

        public static float ToDegrees(float radians)
        {
            return (float)(radians * 180.0 / Math.PI);
        }
    }

    /// <summary>
    /// 32-bit colour stored as the bytes R, G, B, A in that order (so it is 4 bytes in a vertex).
    /// </summary>
    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        /// <summary>
        /// Components 0..1 become 0..255 (clamped, rounded; NaN gives 0); alpha is opaque.
        /// </summary>
        public Color(Vector3 color)
            : this(ToByte(color.X), ToByte(color.Y), ToByte(color.Z), 255)
        {
        }

        /// <summary>
        /// Each value is cast straight to a byte, so anything outside 0..255 wraps (256 gives 0, -1
        /// gives 255); XNA's public Color(int, int, int, int) clamps such values to 0..255 instead.
        /// </summary>
        internal Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }

        public static bool operator ==(Color a, Color b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        }

        public static bool operator !=(Color a, Color b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Color && this == (Color)obj;
        }

        public override int GetHashCode()
        {
            return (R << 24) | (G << 16) | (B << 8) | A;
        }

        private static int ToByte(float value)
        {
            float clamped = value > 1f ? 1f : value > 0f ? value : 0f;
            return (int)(clamped * 255f + 0.5f);
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
