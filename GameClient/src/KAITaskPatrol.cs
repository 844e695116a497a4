using UnityEngine;

/// <summary>
/// Adds nothing to KAITask; all behaviour comes from the base class.
/// </summary>
public class KAITaskPatrol : KAITask
{
    public KAITaskPatrol()
    {

    }
}
