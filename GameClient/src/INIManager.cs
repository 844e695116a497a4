/*
 * Unity component that creates the INIFile singleton in Awake, then logs the SysConfig AINUMS
 * value in Start.
 */
using UnityEngine;
using GameClient;

public class INIManager : MonoBehaviour 
{

	void Awake()
	{
		INIFile.getInstance();
	}
	
	void Start()
	{
		Debug.Log("INIFile start value =" + INIFile.getInstance().GetValue("SysConfig", "AINUMS","no"));

	}
	
	void Update () 
	{
	
	}
}
