// Stand-in for Unity.Mathematics over the System.Numerics types.
global using float3 = System.Numerics.Vector3;
global using quaternion = System.Numerics.Quaternion;

namespace Unity.Mathematics;

public struct Random;
public struct float2 { public float x, y; }

public static class math
{
    public enum RotationOrder { ZXY }
    public static bool any(bool b) => b;
    public static float radians(float d) => d * MathF.PI / 180;
    public static float3 up() => float3.UnitY;
    public static float3 normalize(float3 v) => float3.Normalize(v);
    public static quaternion mul(quaternion a, quaternion b) => a * b;
    public static quaternion slerp(quaternion a, quaternion b, float t) => quaternion.Slerp(a, b, t);

    extension(float3 v) { public float x => v.X; public float z => v.Z; public static float3 zero => default; }
    extension(quaternion)
    {
        public static quaternion Euler(float x, float y, float z, RotationOrder o) => quaternion.CreateFromYawPitchRoll(y, x, z);
        // Degenerate forward or up vectors are not caught here, while Unity's LookRotationSafe
        // returns identity for them.
        public static quaternion LookRotationSafe(float3 f, float3 up) => quaternion.CreateFromRotationMatrix(System.Numerics.Matrix4x4.CreateWorld(default, -f, up));
    }
}
