using UnityEngine;
using GameClient;

/// <summary>
/// Navigation for units that never move: destinations are accepted and ignored.
/// </summary>
public class KNavCptFix : KNavigationCpt
{
	public override bool SetDestination(Vector3 _destPos)
	{
		return true;
	}
	
	public override void Stop()
	{
		
	}

    public override bool IsStop()
    {
        return true;
    }
}
