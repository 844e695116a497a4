using UnityEngine;

/// <summary>
/// Ticks nothing, and does not pass the tick on to m_nextTN either, so nodes chained after it are
/// never updated by it.
/// </summary>
public class KAITaskNodeSequence : KAITaskNode
{
    public KAITaskNodeSequence()
    {

    }
    public override void UpdateTaskNode()
    {

    }
}
