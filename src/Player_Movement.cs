/*
 * Moves each entity with PlayerData, PlayerInputData and LocalTransform across the x/z plane at a
 * fixed height and turns it toward its heading. The system schedules PlayerMovementJob in parallel
 * each frame with that frame's delta time; the job scales the 2D input by speed, pins y to
 * flightHeight and eases the rotation.
 */
using Unity.Burst;
using Unity.Burst.Intrinsics;
using Unity.Collections;
using Unity.Entities;
using Unity.Jobs;
using Unity.Mathematics;
using Unity.Transforms;
using UnityEngine;

public partial struct PlayerMovementSystem : ISystem
{
    public void OnCreate(ref SystemState state)
    {
        EntityQueryBuilder entityQueryBuilder = new EntityQueryBuilder(Allocator.Temp);
        entityQueryBuilder.WithAll<PlayerData, PlayerInputData, LocalTransform>();
        // OnUpdate is skipped while no entity matches all three components.
        state.RequireAnyForUpdate(state.GetEntityQuery(entityQueryBuilder));
    }
    public void OnUpdate(ref SystemState state)
    {
        var updatePlayerData = new PlayerMovementJob
        {
            deltaTime = SystemAPI.Time.DeltaTime
        };
        // Chaining on state.Dependency makes the job wait for earlier jobs that touch these
        // components.
        state.Dependency = updatePlayerData.ScheduleParallel(state.Dependency);
    }
}

public partial struct PlayerMovementJob: IJobEntity
{
    public float deltaTime;
    
    public void Execute(ref PlayerData player, in PlayerInputData input, ref LocalTransform transform)
    {
        // input.move.y drives world z; for example, move (1,0) with speed 5 and dt 0.02 gives a
        // step of 0.1 along x.
        float3 moveVelocity = new float3(input.move.x, 0, input.move.y) * player.speed * deltaTime;
        // Y is replaced by flightHeight rather than integrated, so the entity snaps to that height
        // on the first frame.
        transform.Position = new float3( 
            transform.Position.x + moveVelocity.x,
            player.flightHeight,
            transform.Position.z + moveVelocity.z
            );
        // Without movement, no rotation is set, so the last facing is kept and normalizing a zero
        // vector is avoided.
        if (math.any(moveVelocity!= float3.zero))
        {
            float3 movementVector = math.normalize(moveVelocity);
            // Multiplied on the right, this -90° pitch about x is applied in the model's own frame
            // before the look rotation.
            quaternion xRotAdd =
                quaternion.Euler(math.radians(-90f), 0, 0, math.RotationOrder.ZXY); 
            quaternion newRotation =  math.mul(
                quaternion.LookRotationSafe(movementVector, math.up()), xRotAdd);
            // A slerp factor of deltaTime*10 eases toward the target; at dt 0.02 the rotation
            // moves 20% of the way each frame.
            transform.Rotation = math.slerp(transform.Rotation,  newRotation,  deltaTime * 10f);
        }
        
    }
}
