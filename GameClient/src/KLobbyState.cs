/// <summary>
/// Uses every KGameState default; no virtual hook is overridden.
/// </summary>
public class KLobbyState : KGameState
{
    public KLobbyState()
    {
    }
}
