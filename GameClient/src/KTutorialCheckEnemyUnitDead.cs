using System.Collections.Generic;
using UnityEngine;

public class KTutorialCheckEnemyUnitDead : MonoBehaviour
{
    public string m_enemyPrefabName;
    public int m_facID;
    public string m_tutorialChannel;
    public string m_nextStepName;

    List<KUnit> m_unitList = new List<KUnit>();

    void Start()
    {
        // Collects the targets once at Start, so units spawned later are not tracked.
        KUnit[] unitList = GameObject.FindObjectsOfType<KUnit>();
        for (int index = 0; index != unitList.Length; ++index) {
            if (unitList[index].m_pi.m_facID == m_facID && unitList[index].m_prefabName == m_enemyPrefabName) {
                m_unitList.Add(unitList[index]);
            }
        }
    }

    void Update()
    {
        bool isOK = true;
        for (int index = 0; index != m_unitList.Count; ++index) {
            // A unit counts as still alive while its state equals the enum's default value.
            // Destroyed units read as null and count as dead.
            if (m_unitList[index] != null && m_unitList[index].m_eUnitState == default(KUnit.EUnitState)) {
                isOK = false;
            }
        }
        // An empty list passes on the first frame.
        if (isOK) {
            KMsg msg = new KMsg1("ShowTutorial", m_nextStepName);
            msg.Emit(m_tutorialChannel);
            gameObject.SetActive(false);
        }
    }
}
