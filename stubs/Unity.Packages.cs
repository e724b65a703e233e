// Stand-in for Unity's Core, Collections, Jobs, Burst and Transforms members.
using Unity.Entities;

namespace Unity.Core { public struct TimeData { public float DeltaTime => 1 / 60f; } }
namespace Unity.Jobs { public struct JobHandle; }
namespace Unity.Burst { public class BurstCompileAttribute : Attribute; }
namespace Unity.Burst.Intrinsics { public struct v128; }

namespace Unity.Collections
{
    public enum Allocator { Temp }

    public record struct FixedString128Bytes(string Value)
    {
        public static implicit operator FixedString128Bytes(string s) => new(s);
        public override string ToString() => Value;
    }
}

namespace Unity.Transforms
{
    public struct LocalTransform : IComponentData
    {
        public float3 Position;
        public quaternion Rotation;
        /// <summary>
        /// Has no Scale, unlike Unity's identity transform, whose scale is 1.
        /// </summary>
        public static LocalTransform Identity => new() { Rotation = quaternion.Identity };
    }
}
