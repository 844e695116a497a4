namespace GameClient
{
    /// <summary>
    /// The rpcmode of a received RPC ("I"), as NetworkHelper.RPCRemote puts RPCMode on the wire:
    /// Server 0, Others 1, All 2 (AllBuffered here) and Single 3 (OthersBuffered here).
    /// </summary>
    enum NetRPCMode
    {
        Server = 0,
        Others = 1,
        AllBuffered = 2,
        OthersBuffered = 3,
    }
}
