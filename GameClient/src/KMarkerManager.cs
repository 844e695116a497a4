using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Shows or hides guide marker objects in response to named messages; each message maps to fixed
/// slots in m_markerList.
/// </summary>
public class KMarkerManager : MonoBehaviour
{
    /// <summary>
    /// Order matters: slots 0 to 6 are addressed by index below, so the inspector list must hold at
    /// least seven entries in that order.
    /// </summary>
    public GameObject[] m_markerList;

    private KMsgHandler0 m_msgShowMoveToMarker;
    private KMsgHandler0 m_msgHideMoveToMarker;

    private KMsgHandler0 m_msgShowCaptureOilMarker;
    private KMsgHandler0 m_msgHideCaptureOilMarker;

    private KMsgHandler0 m_msgShowEnemyBaseMarker;
    private KMsgHandler0 m_msgHideEnemyBaseMarker;

    private KMsgHandler0 m_msgShowFirePositionMarker;
    private KMsgHandler0 m_msgHideFirePositionMarker;

    private KMsgHandler0 m_msgShowCannonMarker;
    private KMsgHandler0 m_msgHideCannonMarker;

    private KMsgHandler0 m_msgShowHQMarker;
    private KMsgHandler0 m_msgHideHQMarker;

    private KMsgHandler0 m_msgShowRefineryMarker;
    private KMsgHandler0 m_msgHideRefineryMarker;

    private KMsgHandler0 m_msgShowHEFactoryMarker;
    private KMsgHandler0 m_msgHideHEFactoryMarker;

    private KMsgHandler0 m_msgShowPowerLabMarker;
    private KMsgHandler0 m_msgHidePowerLabMarker;

    /// <summary>
    /// Each handler is kept in a field so the same instance can be unsubscribed in OnDestroy.
    /// </summary>
    void Awake()
    {
        // Marker
        m_msgShowMoveToMarker = new KMsgHandler0(ShowMoveToMarker);
        m_msgShowMoveToMarker.SubscribeMsg("ShowMoveToMarker", -1);
        m_msgHideMoveToMarker = new KMsgHandler0(HideMoveToMarker);
        m_msgHideMoveToMarker.SubscribeMsg("HideMoveToMarker", -1);

        m_msgShowCaptureOilMarker = new KMsgHandler0(ShowCaptureOilMarker);
        m_msgShowCaptureOilMarker.SubscribeMsg("ShowCaptureOilMarker", -1);
        m_msgHideCaptureOilMarker = new KMsgHandler0(HideCaptureOilMarker);
        m_msgHideCaptureOilMarker.SubscribeMsg("HideCaptureOilMarker", -1);

        m_msgShowEnemyBaseMarker = new KMsgHandler0(ShowEnemyBaseMarker);
        m_msgShowEnemyBaseMarker.SubscribeMsg("ShowEnemyBaseMarker", -1);
        m_msgHideEnemyBaseMarker = new KMsgHandler0(HideEnemyBaseMarker);
        m_msgHideEnemyBaseMarker.SubscribeMsg("HideEnemyBaseMarker", -1);

        m_msgShowFirePositionMarker = new KMsgHandler0(ShowFirePositionMarker);
        m_msgShowFirePositionMarker.SubscribeMsg("ShowFirePositionMarker", -1);
        m_msgHideFirePositionMarker = new KMsgHandler0(HideFirePositionMarker);
        m_msgHideFirePositionMarker.SubscribeMsg("HideFirePositionMarker", -1);

        m_msgShowCannonMarker = new KMsgHandler0(ShowCannonMarker);
        m_msgShowCannonMarker.SubscribeMsg("ShowCannonMarker", -1);
        m_msgHideCannonMarker = new KMsgHandler0(HideCannonMarker);
        m_msgHideCannonMarker.SubscribeMsg("HideCannonMarker", -1);

        m_msgShowHQMarker = new KMsgHandler0(ShowHQMarker );
        m_msgShowHQMarker.SubscribeMsg("ShowHQMarker", -1);
        m_msgHideHQMarker = new KMsgHandler0(HideHQMarker);
        m_msgHideHQMarker.SubscribeMsg("HideHQMarker", -1);

        m_msgShowRefineryMarker = new KMsgHandler0(ShowRefineryMarker);
        m_msgShowRefineryMarker.SubscribeMsg("ShowRefineryMarker", -1);
        m_msgHideRefineryMarker = new KMsgHandler0(HideRefineryMarker);
        m_msgHideRefineryMarker.SubscribeMsg("HideRefineryMarker", -1);

        m_msgShowHEFactoryMarker = new KMsgHandler0(ShowHEFactoryMarker);
        m_msgShowHEFactoryMarker.SubscribeMsg("ShowHEFactoryMarker", -1);
        m_msgHideHEFactoryMarker = new KMsgHandler0(HideHEFactoryMarker);
        m_msgHideHEFactoryMarker.SubscribeMsg("HideHEFactoryMarker", -1);

        m_msgShowPowerLabMarker = new KMsgHandler0(ShowPowerLabMarker );
        m_msgShowPowerLabMarker.SubscribeMsg("ShowPowerLabMarker", -1);
        m_msgHidePowerLabMarker = new KMsgHandler0(HidePowerLabMarker);
        m_msgHidePowerLabMarker.SubscribeMsg("HidePowerLabMarker", -1);
    }

    /// <summary>
    /// Every subscription made in Awake is removed here so that messages sent after this object is
    /// destroyed do not call into it.
    /// </summary>
    void OnDestroy()
    {
        KMessageManager.UnSubscribeMsg(m_msgShowMoveToMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideMoveToMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowCaptureOilMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideCaptureOilMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowEnemyBaseMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideEnemyBaseMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowFirePositionMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideFirePositionMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowCannonMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideCannonMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowHQMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideHQMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowRefineryMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideRefineryMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowHEFactoryMarker);
        KMessageManager.UnSubscribeMsg(m_msgHideHEFactoryMarker);

        KMessageManager.UnSubscribeMsg(m_msgShowPowerLabMarker);
        KMessageManager.UnSubscribeMsg(m_msgHidePowerLabMarker);
    }

    private void ShowMoveToMarker()
    {
        m_markerList[0].SetActive(true);
    }

    private void HideMoveToMarker()
    {
        m_markerList[0].SetActive(false);
    }

    private void ShowCaptureOilMarker()
    {
        m_markerList[1].SetActive(true);
    }

    private void HideCaptureOilMarker()
    {
        m_markerList[1].SetActive(false);
    }

    private void ShowEnemyBaseMarker()
    {
        m_markerList[2].SetActive(true);
    }

    private void HideEnemyBaseMarker()
    {
        m_markerList[2].SetActive(false);
    }

    private void ShowFirePositionMarker()
    {
        m_markerList[3].SetActive(true);
    }

    private void HideFirePositionMarker()
    {
        m_markerList[3].SetActive(false);
    }

    /// <summary>
    /// The cannon marker uses two slots, 4 and 5, shown and hidden together.
    /// </summary>
    private void ShowCannonMarker()
    {
        m_markerList[4].SetActive(true);
        m_markerList[5].SetActive(true);
    }

    private void HideCannonMarker()
    {
        m_markerList[4].SetActive(false);
        m_markerList[5].SetActive(false);
    }

    private void ShowHQMarker()
    {
        m_markerList[6].SetActive(true);
    }

    private void HideHQMarker()
    {
        m_markerList[6].SetActive(false);
    }

    /// <summary>
    /// Reuses slot 0, the same object as the move-to marker, so these two messages toggle one
    /// shared marker.
    /// </summary>
    private void ShowRefineryMarker()
    {
        m_markerList[0].SetActive(true);
    }

    private void HideRefineryMarker()
    {
        m_markerList[0].SetActive(false);
    }

    /// <summary>
    /// Reuses slot 1, shared with the capture-oil marker.
    /// </summary>
    private void ShowHEFactoryMarker()
    {
        m_markerList[1].SetActive(true);
    }

    private void HideHEFactoryMarker()
    {
        m_markerList[1].SetActive(false);
    }

    /// <summary>
    /// Reuses slot 2, shared with the enemy-base marker.
    /// </summary>
    private void ShowPowerLabMarker()
    {
        m_markerList[2].SetActive(true);
    }

    private void HidePowerLabMarker()
    {
        m_markerList[2].SetActive(false);
    }

}
