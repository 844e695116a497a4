using UnityEngine;

/// <summary>
/// Carries only the follow-target behaviour of its base class.
/// </summary>
public class KGuiBuildingOrder : KGui3DFollowTarget
{
}
