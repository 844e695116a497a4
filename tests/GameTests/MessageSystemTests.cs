using System;
using UnityEngine;
using Xunit;

// The message bus (KMessageManager, KMsg*, KMsgHandler*) through the game's own emitters and
// subscribers, and KTimer as the game's Update loops drive it.
public class MessageSystemTests : IDisposable
{
    public MessageSystemTests()
    {
        // Reset before and after each test, so objects and subscribers left by another test
        // receive none of these messages.
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    // As a scene holds it before it starts: inspector values are set before Awake runs.
    static GameObject Inactive(string _name)
    {
        GameObject go = new GameObject(_name);
        go.SetActive(false);
        return go;
    }

    static T Button<T>(string _name, string _onClick, string _channel) where T : KGuiEvent
    {
        GameObject go = Inactive(_name);
        T btn = go.AddComponent<T>();
        btn.m_msgChannel = _channel;
        // Every other message name is blank, so only the click names a message.
        btn.m_msgOnHover = btn.m_msgOnPress = btn.m_msgOnDoubleClick = btn.m_msgOnSelect = btn.m_msgOnDrag = "";
        btn.m_msgOnDrop = btn.m_msgOnInput = btn.m_msgOnTooltip = btn.m_msgOnScroll = btn.m_msgOnKey = "";
        btn.m_msgOnSliderChange = "";
        btn.m_msgOnClick = _onClick;
        return btn;
    }

    static KGuiStrenchSprite StrenchSprite(string _name)
    {
        GameObject go = new GameObject(_name);
        // A y of 2 lets the tests show that the handler changes x only.
        go.transform.localScale = new Vector3(1f, 2f, 1f);
        return go.AddComponent<KGuiStrenchSprite>();
    }

    [Fact]
    public void KGuiEvent2Click_ReachesKMsgHandler2SubscribersOnItsChannel_UntilTheyAreDestroyed()
    {
        KGuiEvent2 btn = Button<KGuiEvent2>("ResolutionBtn", "OnUpdateUIScale", "");
        KGuiInt2 param = btn.gameObject.AddComponent<KGuiInt2>();
        param.m_param1 = 1600;
        param.m_param2 = 1200;
        btn.gameObject.SetActive(true);
        KGuiStrenchSprite kept = StrenchSprite("Kept");
        KGuiStrenchSprite dropped = StrenchSprite("Dropped");
        EngineHost.Frame();

        EngineHost.Execute("click ResolutionBtn");
        // 1600 wide by 1200 high: 1600 / (1200 / 800) = 1066.67; y is kept.
        Assert.Equal(1066.67f, kept.transform.localScale.x, 2);
        Assert.Equal(2f, kept.transform.localScale.y);

        // On a named channel the click reaches none of the common-channel subscribers.
        kept.transform.localScale = new Vector3(1f, 2f, 1f);
        // With a named channel, no common-channel subscriber should react, so x stays at its reset
        // value of 1.
        btn.m_msgChannel = "SettingPanel";
        EngineHost.Execute("click ResolutionBtn");
        Assert.Equal(1f, kept.transform.localScale.x);

        // A destroyed subscriber has unsubscribed in its OnDestroy.
        btn.m_msgChannel = "";
        dropped.transform.localScale = new Vector3(1f, 2f, 1f);
        UnityEngine.Object.Destroy(dropped.gameObject);
        // Destroy takes effect only after the frame; OnDestroy has run by the next click.
        EngineHost.Frame();
        EngineHost.Execute("click ResolutionBtn");
        Assert.Equal(1f, dropped.transform.localScale.x);
        Assert.Equal(1066.67f, kept.transform.localScale.x, 2);
    }

    [Fact]
    public void Channels_AStringChannelReachesOnlyItsSubscribers_AnRpcOnlyItsObject()
    {
        KGuiEvent btn = Button<KGuiEvent>("ReadyBtn", "OnReady", "RoomA");
        btn.gameObject.SetActive(true);
        int roomA = 0, roomB = 0, common = 0;
        new KMsgHandler0(() => ++roomA).SubscribeMsg("OnReady", "RoomA");
        new KMsgHandler0(() => ++roomB).SubscribeMsg("OnReady", "RoomB");
        // Subscribed without a channel, this handler is on the common channel, which a click on
        // "RoomA" does not reach.
        new KMsgHandler0(() => ++common).SubscribeMsg("OnReady");

        EngineHost.Execute("click ReadyBtn");
        Assert.Equal(new[] { 1, 0, 0 }, new[] { roomA, roomB, common });

        // NetworkView.Execute delivers an RPC to the handlers subscribed with its own object.
        GameObject unitA = new GameObject("UnitA");
        GameObject unitB = new GameObject("UnitB");
        GameClient.NetworkView nvA = unitA.AddComponent<GameClient.NetworkView>();
        unitB.AddComponent<GameClient.NetworkView>();
        string gotA = null, gotB = null;
        // Subscribed with a GameObject, this handler hears only RPCs executed on that object's
        // NetworkView.
        new KMsgHandler2<int, bool>((_bonus, _first) => gotA = _bonus + " " + _first).SubscribeMsg("SyncBonus", unitA);
        new KMsgHandler2<int, bool>((_bonus, _first) => gotB = _bonus + " " + _first).SubscribeMsg("SyncBonus", unitB);

        nvA.Execute("SyncBonus", 50, true);
        Assert.Equal("50 True", gotA);
        Assert.Null(gotB);
    }

    class ProbeState : KGameState
    {
        public int m_disconnectCnt;

        protected override void OnDisconnectedFromNetwork()
        {
            ++m_disconnectCnt;
        }
    }

    static ProbeState State(GameObject _go, KGameState.EGameState _eState)
    {
        ProbeState state = _go.AddComponent<ProbeState>();
        state.m_eGameState = _eState;
        state.m_ui = new GameObject(_eState + "UI");
        state.m_onTargetSceneLoadedMsg = "";
        state.enabled = false;
        return state;
    }

    [Fact]
    public void SetConnectFlag_OnlyTheActiveGameStateHandlesADisconnect()
    {
        GameObject mgrGO = Inactive("GameManager");
        KGameManager mgr = mgrGO.AddComponent<KGameManager>();
        KNetworkService net = mgrGO.AddComponent<KNetworkService>();
        ProbeState login = State(mgrGO, KGameState.EGameState.eLoginState);
        ProbeState entry = State(mgrGO, KGameState.EGameState.eEntryState);
        mgr.m_gameStateList = new KGameState[] { login, entry };
        // The login state is active before the object is activated, so it gets the first
        // disconnect.
        mgr.m_actGameState = login;
        mgrGO.SetActive(true);

        net.OnDisconnectedFromNetwork();
        Assert.Equal(1, login.m_disconnectCnt);
        Assert.Equal(0, entry.m_disconnectCnt);

        // After the change only the entry state counts; the login count stays at 1.
        mgr.ChangeGameState(KGameState.EGameState.eEntryState);
        net.OnDisconnectedFromNetwork();
        Assert.Equal(1, login.m_disconnectCnt);
        Assert.Equal(1, entry.m_disconnectCnt);
    }

    [Fact]
    public void KTimer_KGuiMoveTakesTheWholeIntervalForEachTrip_AndAnnouncesEachArrivalOnce()
    {
        GameObject go = Inactive("Drawer");
        KGuiMove move = go.AddComponent<KGuiMove>();
        move.m_revMsg = "ToggleDrawer";
        move.m_arrivePos1Msg = "DrawerIn";
        move.m_arrivePos2Msg = "DrawerOut";
        move.m_pos2 = new Vector3(100f, 0f, 0f);
        // Each trip takes 0.5 s.
        move.m_moveTimer = new KTimer(0.5f);
        go.SetActive(true);
        Button<KGuiEvent>("DrawerBtn", "ToggleDrawer", "").gameObject.SetActive(true);
        int outCnt = 0, inCnt = 0;
        new KMsgHandler0(() => ++outCnt).SubscribeMsg("DrawerOut", -1);
        new KMsgHandler0(() => ++inCnt).SubscribeMsg("DrawerIn", -1);
        EngineHost.Frame();

        EngineHost.Execute("click DrawerBtn");
        // After 0.1 s of 0.5 s the drawer is under way: x lies between the ends 0 and 100.
        EngineHost.Wait(0.1f);
        Assert.Equal(KGuiMove.EState.eMoveToPos2, move.m_eState);
        Assert.InRange(go.transform.localPosition.x, 1f, 99f);
        // 0.7 s in all is past the 0.5 s interval, so the drawer has arrived and "DrawerOut" was
        // sent once.
        EngineHost.Wait(0.6f);
        Assert.Equal(KGuiMove.EState.eAtPos2, move.m_eState);
        Assert.Equal(1, outCnt);

        // The timer started again when it fired, so the way back is not over at once.
        EngineHost.Execute("click DrawerBtn");
        Assert.Equal(KGuiMove.EState.eMoveToPos1, move.m_eState);
        // 0.7 s covers the whole 0.5 s trip back; each arrival was announced exactly once.
        EngineHost.Wait(0.7f);
        Assert.Equal(KGuiMove.EState.eAtPos1, move.m_eState);
        Assert.Equal(new[] { 1, 1 }, new[] { outCnt, inCnt });
    }
}
