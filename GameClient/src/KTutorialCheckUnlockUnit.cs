using UnityEngine;

/// <summary>
/// A common control in tutorial when is a tutorial step is dedicated to measure whether some one/more variable should be set
/// </summary>
public class KTutorialCheckUnlockUnit : MonoBehaviour
{
    public string m_unitName;

    public string m_tutorialChannel;
    public string m_nextStepName;

	// Update is called once per frame
	void Update () 
    {
        // Polled every frame; once the named unit is no longer locked, the next step is announced
        // once and this object deactivates itself.
        if (KGameManager.Get().m_dbUserInfo.GetUnitByName(m_unitName).m_eLockType != KDBUnit.ELockType.eLock)
        {
            // Next step
            KMsg1 mUnlocked = new KMsg1("ShowTutorial", m_nextStepName);
            mUnlocked.Emit(m_tutorialChannel, true);

            gameObject.SetActive(false);
        }

	}
}
