using UnityEngine;
using System.Collections.Generic;

public class KGameManager : MonoBehaviour
{
    /// <summary>
    /// Single instance, assigned in Awake; Get returns null before that.
    /// </summary>
    private static KGameManager m_self;
    public int m_serverPort = 12807;
    public int m_factionStartID = 8;

    public string m_curSelectServer;
    public bool m_isNewUser;
    public KGuiStore m_store;
    public KGuiPlayerSetting m_playerSetting;
    public KNetworkService m_networkService;
    public KGameStatistic m_gameStatistic;

    public KDiplomaticRelations[] m_diplomaticRelations;
    public LayerMask m_hitLayerMask;

    public KPrefabLibrary m_ammoPrefabLibrary;
    private Dictionary<string, KPrefabLibrary> m_mapPrefabLib = new Dictionary<string, KPrefabLibrary>();
    private Dictionary<string, GameObject> m_mapPrefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, KSoundLib> m_mapSoundLib = new Dictionary<string, KSoundLib>();
    public KGameState[] m_gameStateList;
    public KGameState m_actGameState;
    public KLoginState m_loginState;
    public KEntryState m_entryState;
    public KCombatState m_combatState;
    public KConstructState m_constructState;
    private Dictionary<KGameState.EGameState, KGameState> m_mapGameState = new Dictionary<KGameState.EGameState, KGameState>();

    public KHintService m_hintService;
    public Transform m_playerListTrans;
    public KDBUserInfo m_dbUserInfo;

    public static KGameManager Get ()
    {
        return m_self;
    }

    void Awake ()
    {
        // A high target frame rate leaves the frame rate effectively uncapped.
        Application.targetFrameRate = 1000;
        
        // Survives scene loads, so the states, libraries and services below persist across scenes.
        Object.DontDestroyOnLoad(this.gameObject);
        
        m_self = this;
                
        m_networkService = this.GetComponentInChildren<KNetworkService>();

        // prefab library
        KPrefabLibrary[] prefabLibs = this.GetComponentsInChildren<KPrefabLibrary>();
        foreach (KPrefabLibrary prefabLib in prefabLibs)
        {
            // Dictionary.Add throws on a duplicate key, so library names and prefab names must be
            // unique across all child libraries.
            m_mapPrefabLib.Add(prefabLib.m_prefabLibraryName, prefabLib);
            foreach (GameObject go in prefabLib.m_prefabs)
            {
                m_mapPrefabs.Add(go.name, go);    
            }       
            
        }


        KSoundLib[] soundLibs = this.GetComponentsInChildren<KSoundLib>();
        foreach (KSoundLib soundLib in soundLibs)
        {
            // Sound library names must be unique as well, or Add throws.
            m_mapSoundLib.Add(soundLib.m_sndLibName, soundLib);
        }
        
        // initial game state
        for (int i = 0; i != m_gameStateList.Length; ++i )
        {
            m_mapGameState.Add(m_gameStateList[i].m_eGameState, m_gameStateList[i]);
            m_gameStateList[i].InitState();
        }

        m_actGameState.enabled = true;
        m_actGameState.BeginState();
    }

    public GameObject QueryPrefabLibrary (string _prefabLibraryName)
    {
        KPrefabLibrary prefabLibrary;
        // An unknown library name returns null with no warning, unlike QueryPrefab.
        if (!m_mapPrefabLib.TryGetValue(_prefabLibraryName, out prefabLibrary))
            return null;

        return prefabLibrary.GetRandomPrefab();
    }

    public GameObject QueryPrefabLibrary (string _prefabLibraryName, int _idx)
    {
        KPrefabLibrary prefabLibrary;
        if (!m_mapPrefabLib.TryGetValue(_prefabLibraryName, out prefabLibrary))
            return null;

        return prefabLibrary.GetSpecificPrefab(_idx);
    }

    public GameObject QueryPrefab (string _prefabName)
    {
        GameObject result = null;
        if (!m_mapPrefabs.TryGetValue(_prefabName, out result))
        {
            Debug.LogWarning("KGameManager() - QueryPrefab() - " + _prefabName + "  failure!!!");
            return null;
        }

        return result; 
    }
    
    public AudioClip QuerySoundLibrary(string _sndLibName)
    {
        KSoundLib sndLib;
        if (!m_mapSoundLib.TryGetValue(_sndLibName, out sndLib))
            return null;

        return sndLib.GetRandomSound();
    }

    public void ChangeGameState (KGameState.EGameState _eGameState)
    {
        // The indexer throws KeyNotFoundException for a state not in m_gameStateList; this happens
        // before the current state is ended.
        KGameState nextGameState = m_mapGameState[_eGameState];

        // The old state ends before the new one begins.
        m_actGameState.EndState();
        m_actGameState = nextGameState;
        m_actGameState.BeginState();
    }
}
