using UnityEngine;

/// <summary>
/// Source of the extra values attached to interface messages; indexes start at 1 and unknown
/// indexes return null.
/// </summary>
public abstract class KGuiParam : MonoBehaviour 
{	
	public abstract object GetParam(int _idx);
}
