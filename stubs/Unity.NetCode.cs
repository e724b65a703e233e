// Stand-in for Netcode for Entities: in-memory connections and RPCs between worlds.
using Unity.Entities;

namespace Unity.NetCode;

public interface IRpcCommand : IComponentData;
public struct NetworkId : IComponentData { public int Value; }
public struct SendRpcCommandRequest : IComponentData { public Entity TargetConnection; }
public struct ReceiveRpcCommandRequest : IComponentData { public Entity SourceConnection; }
// On a connection entity: the peer world and its end of it.
record struct Peer(World World, Entity Connection) : IComponentData;

public abstract class ClientServerBootstrap
{
    public static ushort AutoConnectPort;
    static World server;
    public abstract bool Initialize(string defaultWorldName);

    public static World CreateServerWorld(string name) => server = new(name, WorldSystemFilterFlags.ServerSimulation);

    public static World CreateClientWorld(string name)
    {
        var client = new World(name, WorldSystemFilterFlags.ClientSimulation);
        // Connects both worlds in memory at once and uses the port only as an on switch, whereas
        // Netcode opens a network connection on it.
        if (AutoConnectPort > 0)
        {
            var id = new NetworkId { Value = server.EntityManager.Query(typeof(NetworkId)).Count + 1 };
            var (s, c) = (server.EntityManager.CreateEntity(), client.EntityManager.CreateEntity());
            server.EntityManager.Data[s] = new() { [typeof(NetworkId)] = id, [typeof(Peer)] = new Peer(client, c) };
            client.EntityManager.Data[c] = new() { [typeof(NetworkId)] = id, [typeof(Peer)] = new Peer(server, s) };
        }
        return client;
    }
}

[WorldSystemFilter(WorldSystemFilterFlags.ServerSimulation | WorldSystemFilterFlags.ClientSimulation)]
class RpcSystem : SystemBase
{
    protected override void OnUpdate()
    {
        var em = EntityManager;
        foreach (var request in em.Query(typeof(SendRpcCommandRequest)))
        {
            var target = em.GetComponentData<SendRpcCommandRequest>(request).TargetConnection;
            var command = em.Data[request].First(c => c.Value is IRpcCommand);
            foreach (var (world, source) in (target == Entity.Null ? em.Query(typeof(Peer)) : [target]).Select(em.GetComponentData<Peer>))
                world.EntityManager.Add(new() { [command.Key] = command.Value, [typeof(ReceiveRpcCommandRequest)] = new ReceiveRpcCommandRequest { SourceConnection = source } });
            em.DestroyEntity(request);
        }
    }
}
