using UnityEngine;

/// <summary>
/// Forwards each NGUI interface event as a message carrying the event value plus parameters 1 and 2
/// of m_param; an empty message name turns that event off.
/// </summary>
public class KGuiEvent2 : KGuiEvent
{
    protected override void OnHover(bool _isOver)
    {
        // Length is read directly, so each message name field must be a string (possibly empty),
        // never null.
        if (m_msgOnHover.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnHover, _isOver, m_param.GetParam(1), m_param.GetParam(2));
            // A null or empty channel emits without a channel argument; any other channel goes
            // only through Emit(channel).
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnPress(bool _isDown)
    {
        if (m_msgOnPress.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnPress, _isDown, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    /// <summary>
    /// Click and double click carry no event value, so they use the two-parameter message type.
    /// </summary>
    protected override void OnClick()
    {
        if (m_msgOnClick.Length != 0)
        {
            KMsg2 msg = new KMsg2(m_msgOnClick, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnDoubleClick()
    {
        if (m_msgOnDoubleClick.Length != 0)
        {
            KMsg2 msg = new KMsg2(m_msgOnDoubleClick, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnSelect(bool _isSelected)
    {
        if (m_msgOnSelect.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnSelect, _isSelected, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    /// <summary>
    /// The drag delta is passed as given by NGUI, not accumulated.
    /// </summary>
    protected override void OnDrag(Vector2 _delta)
    {
        if (m_msgOnDrag.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnDrag, _delta, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnDrop(GameObject _drag)
    {
        if (m_msgOnDrop.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnDrop, _drag, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnInput(string _text)
    {
        if (m_msgOnInput.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnInput, _text, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnTooltip(bool _isShow)
    {
        if (m_msgOnTooltip.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnTooltip, _isShow, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnScroll(float _delta)
    {
        if (m_msgOnScroll.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnScroll, _delta, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnKey(KeyCode _key)
    {
        if (m_msgOnKey.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnKey, _key, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }

    protected override void OnSliderChange(float _val)
    {
        if (m_msgOnSliderChange.Length != 0)
        {
            KMsg3 msg = new KMsg3(m_msgOnSliderChange, _val, m_param.GetParam(1), m_param.GetParam(2));
            if (m_msgChannel == null || m_msgChannel.Length == 0)
                msg.Emit();
            else
                msg.Emit(m_msgChannel);
        }
    }
}
