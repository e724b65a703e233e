/*
 * Turns a Player authoring object into an entity with a PlayerData copy of its settings and a
 * default PlayerInputData, the set of components PlayerMovementJob works on.
 */
using Unity.Core;
using Unity.Entities;
using UnityEngine;

public class PlayerBaker : Baker<Player>
{
    public override void Bake(Player authoring)
    {
        // Dynamic usage gives the entity a LocalTransform, which the movement job writes every
        // frame.
        var entity = GetEntity(TransformUsageFlags.Dynamic);
        AddComponent(entity, new PlayerData()
        {
            speed = authoring.speed,
            cameraOffset = authoring.cameraOffset,
            cameraLagSpeed = authoring.cameraLagSpeed,
            flightHeight = authoring.flightHeight
        });
        
        // With default values, move is zero, so the job leaves the entity's horizontal position
        // and rotation unchanged until something writes input.
        AddComponent<PlayerInputData>(entity);
    }
}
