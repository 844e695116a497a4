using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message bus that every state, panel and network reply goes through. A handler subscribes to
/// one message type on one channel; a message emitted on a channel reaches, at once and in
/// subscription order, the connected handlers of its type on that same channel. Channel -1 is the
/// common channel (SubscribeMsg(name) and Emit() use it); another int is a faction layer, a string
/// a named channel (a tutorial, a button group), a GameObject the object that an RPC or an order
/// is sent to.
/// </summary>
public static class KMessageManager
{
    public enum EMID
    {
        SendText,
        OnUpdateHostInfoInvoke,
    }

    static Dictionary<string, List<KMsgHandler>> m_mapHandler = new Dictionary<string, List<KMsgHandler>>();

    /// <summary>
    /// A handler holds one subscription: subscribing again moves it.
    /// </summary>
    public static void SubscribeMsg(KMsgHandler _handler, string _msgType, object _channel)
    {
        UnSubscribeMsg(_handler);
        _handler.m_msgType = _msgType;
        _handler.m_channel = _channel;
        List<KMsgHandler> handlerList;
        if (!m_mapHandler.TryGetValue(_msgType, out handlerList))
        {
            handlerList = new List<KMsgHandler>();
            m_mapHandler.Add(_msgType, handlerList);
        }
        handlerList.Add(_handler);
    }

    /// <summary>
    /// Null and never subscribed handlers are allowed: OnDestroy unsubscribes every handler field,
    /// created or not.
    /// </summary>
    public static void UnSubscribeMsg(KMsgHandler _handler)
    {
        List<KMsgHandler> handlerList;
        if (_handler == null || _handler.m_msgType == null)
            return;
        if (m_mapHandler.TryGetValue(_handler.m_msgType, out handlerList))
            handlerList.Remove(_handler);
        _handler.m_msgType = null;
    }

    /// <summary>
    /// _requireReceiver is what network replies, RPCs, orders and buttons pass (true): a message
    /// that no connected handler takes is then reported. Optional notifications omit it.
    /// </summary>
    public static void Emit(KMsg _msg, object _channel, bool _requireReceiver)
    {
        int receiverCnt = 0;
        List<KMsgHandler> handlerList;
        if (m_mapHandler.TryGetValue(_msg.m_msgType, out handlerList))
        {
            // A handler may subscribe or unsubscribe others; one unsubscribed during this Emit
            // gets nothing more.
            foreach (KMsgHandler handler in handlerList.ToArray())
            {
                if (handler.m_msgType == _msg.m_msgType && handler.m_isConnected && Equals(handler.m_channel, _channel))
                {
                    ++receiverCnt;
                    handler.Invoke(_msg);
                }
            }
        }
        if (_requireReceiver && receiverCnt == 0)
            Debug.LogWarning(_msg.m_msgType + " has no receiver.");
    }
}

/// <summary>
/// A message: its type name and, in KMsg1..KMsg13, its arguments m_arg1..m_argN.
/// </summary>
public class KMsg
{
    public string m_msgType;

    public KMsg()
    {
    }

    public KMsg(string _msgType)
    {
        m_msgType = _msgType;
    }

    public void SetMsgType(string _msgType)
    {
        m_msgType = _msgType;
    }

    /// <summary>
    /// Argument _idx (from 1); null past the last one.
    /// </summary>
    public virtual object GetArg(int _idx)
    {
        return null;
    }

    public void Emit()
    {
        KMessageManager.Emit(this, -1, false);
    }

    public void Emit(int _channel, bool _requireReceiver)
    {
        KMessageManager.Emit(this, _channel, _requireReceiver);
    }

    public void Emit(string _channel)
    {
        KMessageManager.Emit(this, _channel, false);
    }

    public void Emit(string _channel, bool _requireReceiver)
    {
        KMessageManager.Emit(this, _channel, _requireReceiver);
    }

    public void Emit(GameObject _channel, bool _requireReceiver)
    {
        KMessageManager.Emit(this, _channel, _requireReceiver);
    }
}

public class KMsg1 : KMsg
{
    public object m_arg1;
    public KMsg1() { }
    public KMsg1(string _msgType, object _arg1) : base(_msgType) { m_arg1 = _arg1; }
    public override object GetArg(int _idx) { return _idx == 1 ? m_arg1 : base.GetArg(_idx); }
}

public class KMsg2 : KMsg1
{
    public object m_arg2;
    public KMsg2() { }
    public KMsg2(string _msgType, object _arg1, object _arg2) : base(_msgType, _arg1) { m_arg2 = _arg2; }
    public override object GetArg(int _idx) { return _idx == 2 ? m_arg2 : base.GetArg(_idx); }
}

public class KMsg3 : KMsg2
{
    public object m_arg3;
    public KMsg3() { }
    public KMsg3(string _msgType, object _arg1, object _arg2, object _arg3) : base(_msgType, _arg1, _arg2) { m_arg3 = _arg3; }
    public override object GetArg(int _idx) { return _idx == 3 ? m_arg3 : base.GetArg(_idx); }
}

public class KMsg4 : KMsg3
{
    public object m_arg4;
    public override object GetArg(int _idx) { return _idx == 4 ? m_arg4 : base.GetArg(_idx); }
}

public class KMsg5 : KMsg4
{
    public object m_arg5;
    public override object GetArg(int _idx) { return _idx == 5 ? m_arg5 : base.GetArg(_idx); }
}

public class KMsg6 : KMsg5
{
    public object m_arg6;
    public override object GetArg(int _idx) { return _idx == 6 ? m_arg6 : base.GetArg(_idx); }
}

public class KMsg7 : KMsg6
{
    public object m_arg7;
    public override object GetArg(int _idx) { return _idx == 7 ? m_arg7 : base.GetArg(_idx); }
}

public class KMsg8 : KMsg7
{
    public object m_arg8;
    public override object GetArg(int _idx) { return _idx == 8 ? m_arg8 : base.GetArg(_idx); }
}

public class KMsg9 : KMsg8
{
    public object m_arg9;
    public override object GetArg(int _idx) { return _idx == 9 ? m_arg9 : base.GetArg(_idx); }
}

public class KMsg10 : KMsg9
{
    public object m_arg10;
    public override object GetArg(int _idx) { return _idx == 10 ? m_arg10 : base.GetArg(_idx); }
}

public class KMsg11 : KMsg10
{
    public object m_arg11;
    public override object GetArg(int _idx) { return _idx == 11 ? m_arg11 : base.GetArg(_idx); }
}

public class KMsg12 : KMsg11
{
    public object m_arg12;
    public override object GetArg(int _idx) { return _idx == 12 ? m_arg12 : base.GetArg(_idx); }
}

public class KMsg13 : KMsg12
{
    public object m_arg13;
    public override object GetArg(int _idx) { return _idx == 13 ? m_arg13 : base.GetArg(_idx); }
}

/// <summary>
/// Wraps a method that takes the message's first N arguments (extra ones are ignored, missing or
/// null ones give the type's default). SetConnectFlag(false) stops delivery until it is set true
/// again; the subscription stays.
/// </summary>
public abstract class KMsgHandler
{
    public string m_msgType;
    public object m_channel;
    public bool m_isConnected = true;

    public void SubscribeMsg(string _msgType)
    {
        KMessageManager.SubscribeMsg(this, _msgType, -1);
    }

    public void SubscribeMsg(string _msgType, int _channel)
    {
        KMessageManager.SubscribeMsg(this, _msgType, _channel);
    }

    public void SubscribeMsg(string _msgType, string _channel)
    {
        KMessageManager.SubscribeMsg(this, _msgType, _channel);
    }

    public void SubscribeMsg(string _msgType, GameObject _channel)
    {
        KMessageManager.SubscribeMsg(this, _msgType, _channel);
    }

    public void SetConnectFlag(bool _isConnected)
    {
        m_isConnected = _isConnected;
    }

    public abstract void Invoke(KMsg _msg);

    protected static T Arg<T>(KMsg _msg, int _idx)
    {
        object arg = _msg.GetArg(_idx);
        return arg == null ? default(T) : (T)arg;
    }
}

public class KMsgHandler0 : KMsgHandler
{
    Action m_func;
    public KMsgHandler0(Action _func) { m_func = _func; }
    public override void Invoke(KMsg _msg) { m_func(); }
}

public class KMsgHandler1<T1> : KMsgHandler
{
    Action<T1> m_func;
    public KMsgHandler1(Action<T1> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg) { m_func(Arg<T1>(_msg, 1)); }
}

public class KMsgHandler2<T1, T2> : KMsgHandler
{
    Action<T1, T2> m_func;
    public KMsgHandler2(Action<T1, T2> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg) { m_func(Arg<T1>(_msg, 1), Arg<T2>(_msg, 2)); }
}

public class KMsgHandler3<T1, T2, T3> : KMsgHandler
{
    Action<T1, T2, T3> m_func;
    public KMsgHandler3(Action<T1, T2, T3> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg) { m_func(Arg<T1>(_msg, 1), Arg<T2>(_msg, 2), Arg<T3>(_msg, 3)); }
}

public class KMsgHandler4<T1, T2, T3, T4> : KMsgHandler
{
    Action<T1, T2, T3, T4> m_func;
    public KMsgHandler4(Action<T1, T2, T3, T4> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg) { m_func(Arg<T1>(_msg, 1), Arg<T2>(_msg, 2), Arg<T3>(_msg, 3), Arg<T4>(_msg, 4)); }
}

public class KMsgHandler7<T1, T2, T3, T4, T5, T6, T7> : KMsgHandler
{
    Action<T1, T2, T3, T4, T5, T6, T7> m_func;
    public KMsgHandler7(Action<T1, T2, T3, T4, T5, T6, T7> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg)
    {
        m_func(Arg<T1>(_msg, 1), Arg<T2>(_msg, 2), Arg<T3>(_msg, 3), Arg<T4>(_msg, 4), Arg<T5>(_msg, 5),
            Arg<T6>(_msg, 6), Arg<T7>(_msg, 7));
    }
}

public class KMsgHandler13<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> : KMsgHandler
{
    Action<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> m_func;
    public KMsgHandler13(Action<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> _func) { m_func = _func; }
    public override void Invoke(KMsg _msg)
    {
        m_func(Arg<T1>(_msg, 1), Arg<T2>(_msg, 2), Arg<T3>(_msg, 3), Arg<T4>(_msg, 4), Arg<T5>(_msg, 5),
            Arg<T6>(_msg, 6), Arg<T7>(_msg, 7), Arg<T8>(_msg, 8), Arg<T9>(_msg, 9), Arg<T10>(_msg, 10),
            Arg<T11>(_msg, 11), Arg<T12>(_msg, 12), Arg<T13>(_msg, 13));
    }
}

/// <summary>
/// A message set in the inspector (KGuiTab, KGuiTutorialStep): sent on m_msgChannel, or on the
/// common channel when that is empty.
/// </summary>
[Serializable]
public class KMsg0Item
{
    public string m_msg;
    public string m_msgChannel;

    public virtual void SendMsg()
    {
        Send(new KMsg(m_msg));
    }

    protected void Send(KMsg _msg)
    {
        if (m_msgChannel == null || m_msgChannel.Length == 0)
            _msg.Emit();
        else
            _msg.Emit(m_msgChannel);
    }
}

/// <summary>
/// The same with one text argument, e.g. "ShowTutorial" and a step name.
/// </summary>
[Serializable]
public class KMsg1Item : KMsg0Item
{
    public string m_arg1;

    public override void SendMsg()
    {
        Send(new KMsg1(m_msg, m_arg1));
    }
}
