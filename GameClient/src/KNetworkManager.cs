/// <summary>
/// Names of the room RPCs that KGuiMultiPlayerPanel subscribes to on its own object.
/// </summary>
public class KNetworkManager
{
    public enum ERpcMessage
    {
        SyncLoadCombatMap,
        SyncSendText,
    }
}
