/*
 * Component structs for player speed, camera and flight settings, a two-axis move input, missile
 * and player prefab entities, and a component with no fields.
 */
using Unity.Entities;
using Unity.Mathematics;

public struct PlayerData : IComponentData
{
    public float speed;
    public float3 cameraOffset;
    public float cameraLagSpeed;
    public float flightHeight;
}

public struct PlayerInputData : IComponentData
{
    public float2 move;
}

public struct PrefabsData : IComponentData
{
    public Entity missile, player;
}

public struct NoiseParameters : IComponentData
{
}
