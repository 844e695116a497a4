using UnityEngine;

/// <summary>
/// Holds the ally and enemy layer masks of one faction.
/// </summary>
public class KDiplomaticRelations : MonoBehaviour 
{
    public LayerMask m_allyFaction;
    public LayerMask m_enemyFaction;
}
