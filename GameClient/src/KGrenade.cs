using UnityEngine;

/// <summary>
/// Adds nothing of its own and behaves exactly like KProjectileExp.
/// </summary>
public class KGrenade : KProjectileExp 
{
}
