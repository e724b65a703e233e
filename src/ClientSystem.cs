/*
 * Runs only in client simulation worlds once a NetworkId exists. Each frame it logs and destroys
 * incoming server-message RPC entities, then turns key presses into outgoing RPC request entities
 * in ConnectionManager's client world: a text message on T, a unit spawn on Space.
 */
using Unity.Entities;
using Unity.NetCode;
using UnityEngine;


[WorldSystemFilter(WorldSystemFilterFlags.ClientSimulation)]
public partial class ClientSystem : SystemBase
{
    [UnityEngine.Scripting.Preserve]
    protected override void OnCreate()
    {
        // Holds off updates until a NetworkId exists, so no RPCs are sent before the client has
        // one.
        RequireForUpdate<NetworkId>();
    }

    [UnityEngine.Scripting.Preserve]
    protected override void OnUpdate()
    {
        var ecb = new EntityCommandBuffer(Unity.Collections.Allocator.Temp);
        
        foreach ((var reqSrc, var serverMessage, var reqEntity) in SystemAPI
                     .Query<RefRO<ReceiveRpcCommandRequest>, RefRO<ServerMessageRpcCommand>>()
                     .WithEntityAccess())
        {
            Debug.Log(serverMessage.ValueRO.message);
            // Deferred through the buffer because structural changes aren't allowed mid-query;
            // without it, the same message would be logged again every frame.
            ecb.DestroyEntity(reqEntity);
        }
        
        if (Input.GetKeyDown(KeyCode.T))
        {
            SendMessageRpc("Hello", ConnectionManager.clientWorld);
        }
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SpawnUnitRPC(ConnectionManager.clientWorld);
        }
        
        ecb.Playback(EntityManager);
        ecb.Dispose();
        
    }

    /// <summary>
    /// Sending a message to the Server from the Client by an RPC
    /// </summary>
    public void SendMessageRpc(string text, World world)
    {
        if (world == null || !world.IsCreated)
        {
            return;
        }

        var entityManager = world.EntityManager;

        var message = entityManager.CreateEntity(typeof(SendRpcCommandRequest), typeof(ClientMessageRpcCommand));
        entityManager.SetComponentData(message, new ClientMessageRpcCommand { message = text});

    }
    
    /// <summary>
    /// Sending an RPC request to Server to Spawn a unit
    /// </summary>
    public void SpawnUnitRPC(World world)
    {
        if (world == null || !world.IsCreated)
        {
            return;
        }

        var entityManager = world.EntityManager;
        // No data is set; the component type alone identifies the request.
        entityManager.CreateEntity(typeof(SendRpcCommandRequest), typeof(SpawnUnitRpcCommand));
        
    }
}
