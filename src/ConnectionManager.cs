/*
 * Sets the auto-connect port, then creates a server world and a client world, keeping the client
 * world in a static field.
 */
using Unity.Entities;
using Unity.NetCode;

[UnityEngine.Scripting.Preserve]
public class ConnectionManager : ClientServerBootstrap
{
    public static World clientWorld;

    public override bool Initialize(string defaultWorldName)
    {
        AutoConnectPort = 7979;
        CreateServerWorld("ServerWorld");
        clientWorld = CreateClientWorld("ClientWorld");
        return true;
    }
}
