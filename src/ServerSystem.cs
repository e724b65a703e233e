using System;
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
        _clients = GetComponentLookup<NetworkId>(true);
    }
    
    public void SendMessageRpc(string text, World world, Entity target = default)
    {
        if (world == null || !world.IsCreated)
        {
            return;
        }
        
        // Netcode sends the RPC from this request entity, then destroys it.
        var rpcEntity       = world.EntityManager.CreateEntity(typeof(SendRpcCommandRequest), typeof(ServerMessageRpcCommand));
        world.EntityManager.SetComponentData(rpcEntity, new ServerMessageRpcCommand() { message = text});

        // Left unset, TargetConnection stays Entity.Null, which Netcode treats as a broadcast to
        // every connection.
        if (target != Entity.Null)
            world.EntityManager.SetComponentData(rpcEntity, new SendRpcCommandRequest() { TargetConnection = target });
    }
}
