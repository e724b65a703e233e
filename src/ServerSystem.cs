/*
 * Handles RPCs on the server: chat messages are logged with the sender's network id, and spawn
 * requests are gathered, their request entities destroyed through a command buffer, then a player
 * prefab is instantiated per request and a confirmation RPC is sent back to that connection.
 */
using System;
using System.Collections.Generic;
using Unity.Burst;
using Unity.Collections;
using Unity.Entities;
using Unity.NetCode;
using UnityEngine;
using Random = Unity.Mathematics.Random;
using Unity.Mathematics;

[WorldSystemFilter(WorldSystemFilterFlags.ServerSimulation)]
public partial class ServerSystem : SystemBase
{

    ComponentLookup<NetworkId> _clients;
    
    protected override void OnCreate()
    {
        // Read-only lookup; it must be refreshed in each update before indexing.
        _clients = GetComponentLookup<NetworkId>(true);
    }

    protected override void OnUpdate()
    {
        // Without this refresh the lookup would be stale for this frame's connections.
        _clients.Update(this);
        var ecb = new EntityCommandBuffer(Allocator.Temp);
        var spawnRequests = new List<Entity>();

        foreach ((var reqSrc, var clientMessage, var reqEntity) in SystemAPI
                     .Query<RefRO<ReceiveRpcCommandRequest>, RefRO<ClientMessageRpcCommand>>()
                     .WithEntityAccess())
        {
            Debug.Log($"Client {_clients[reqSrc.ValueRO.SourceConnection].Value}: {clientMessage.ValueRO.message}");
            ecb.DestroyEntity(reqEntity);
        }

        foreach ((var reqSrc, var spawnUnit, var reqEntity) in SystemAPI
                     .Query<RefRO<ReceiveRpcCommandRequest>, RefRO<SpawnUnitRpcCommand>>()
                     .WithEntityAccess())
        {
            // Only the connection entity is kept; after playback its NetworkId names the client in
            // the reply.
            spawnRequests.Add(reqSrc.ValueRO.SourceConnection);
            ecb.DestroyEntity(reqEntity);
        }

        ecb.Playback(EntityManager);
        ecb.Dispose();

        // Instantiating is a structural change, so it waits for Playback.
        foreach (var connection in spawnRequests)
        {
            var player = SystemAPI.GetSingleton<PrefabsData>().player;
            // With no player prefab set, the request is dropped silently and no reply is sent.
            if (player == Entity.Null)
                continue;
            EntityManager.Instantiate(player);
            SendMessageRpc($"Unit spawned for client {EntityManager.GetComponentData<NetworkId>(connection).Value}", World, connection);
        }
    }
    
    public void SendMessageRpc(string text, World world, Entity target = default)
    {
        if (world == null || !world.IsCreated)
        {
            return;
        }
        
        var rpcEntity       = world.EntityManager.CreateEntity(typeof(SendRpcCommandRequest), typeof(ServerMessageRpcCommand));
        world.EntityManager.SetComponentData(rpcEntity, new ServerMessageRpcCommand() { message = text});

        // With the default Entity.Null target, TargetConnection stays unset, which NetCode treats
        // as a broadcast to every connection.
        if (target != Entity.Null)
            world.EntityManager.SetComponentData(rpcEntity, new SendRpcCommandRequest() { TargetConnection = target });
    }
}
