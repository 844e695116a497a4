using UnityEngine;

/// <summary>
/// Launch next step by the unit's own lock status
/// </summary>
public class KTutorialIsUnlockUnit : MonoBehaviour 
{
    public string m_unitName;

    public string m_tutorialChannel;
    public string m_lockNextStepName;
    public string m_unlockNextStepName;

// Use this for initialization
    void Start () {
        // Locked
        if (KGameManager.Get().m_dbUserInfo.GetUnitByName(m_unitName).m_eLockType == KDBUnit.ELockType.eLock)
        {
            // Next step
            KMsg1 mNextTutorialStep = new KMsg1("ShowTutorial", m_lockNextStepName);
            mNextTutorialStep.Emit(m_tutorialChannel, true);

            gameObject.SetActive(false);
        }
        // Unlocked
        else
        {
            // Next step
            KMsg1 mNextTutorialStep = new KMsg1("ShowTutorial", m_unlockNextStepName);
            mNextTutorialStep.Emit(m_tutorialChannel, true);

            gameObject.SetActive(false);
        }
	}
}
