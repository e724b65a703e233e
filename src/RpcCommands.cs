/*
 * Three RPC commands: two carry one fixed-capacity string message each, and SpawnUnitRpcCommand
 * has no fields.
 */
using Unity.Collections;
using Unity.NetCode;

public struct ClientMessageRpcCommand : IRpcCommand
{
    public FixedString128Bytes message;
}

public struct ServerMessageRpcCommand : IRpcCommand
{
    public FixedString128Bytes message;
}

public struct SpawnUnitRpcCommand : IRpcCommand
{
}
