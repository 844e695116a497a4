// Stands in for the NGUI widgets the game uses (global namespace, as the game names them): they keep
// the values set on them (text, sprite name, colour, depth, slider value, input text, popup items and
// selection, button state) and draw nothing. UICamera holds NGUI's static touch state; the host's
// `click` command plays its part (OnPress(true), OnPress(false), OnClick sent to the object).
// UIButtonMessage sends its functionName to its target on a click; UISlider and UIPopupList send theirs
// to their eventReceiver when their value changes (the host's `type` sets them). As in NGUI, a button whose
// object has a disabled collider is disabled: no click reaches it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    private Color m_color = Color.white;
    private int m_depth;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public int depth
    {
        get { return m_depth; }
        set { m_depth = value; }
    }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
        Colored
    }

    // No glyphs here: each character is half the line height wide, the line height is 1.
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        return new Vector2((text ?? "").Length * 0.5f, 1f);
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline
    }

    private static UIFont s_defaultFont;

    private string m_text = "";
    private UIFont m_font;
    private Color m_effectColor = Color.black;
    private Effect m_effectStyle = Effect.None;

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    // A label always has a font to measure with.
    public UIFont font
    {
        get
        {
            if ((object)m_font != null)
                return m_font;
            if ((object)s_defaultFont == null)
                s_defaultFont = new UIFont();
            return s_defaultFont;
        }
        set { m_font = value; }
    }

    public Color effectColor
    {
        get { return m_effectColor; }
        set { m_effectColor = value; }
    }

    public Effect effectStyle
    {
        get { return m_effectStyle; }
        set { m_effectStyle = value; }
    }
}

public class UISprite : UIWidget
{
    private string m_spriteName = "";

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }
}

public class UISlicedSprite : UISprite
{
}

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    private float m_value = 1f;

    public float sliderValue
    {
        get { return m_value; }
        set
        {
            float v = Mathf.Clamp(value, 0f, 1f);
            if (v == m_value)
                return;
            m_value = v;
            if (eventReceiver != null)
                eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIButton : MonoBehaviour
{
    private bool m_isEnabled = true;

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return m_isEnabled && ((object)col == null || col.enabled);
        }
        set { m_isEnabled = value; }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
    }
}

public class UIImageButton : MonoBehaviour
{
    private bool m_isEnabled = true;

    public bool isEnabled
    {
        get { return m_isEnabled; }
        set { m_isEnabled = value; }
    }
}

public class UIInput : MonoBehaviour
{
    // The label that shows the text (NGUI's inspector field); the text set here is shown on it.
    public UILabel label;

    private string m_text = "";
    private bool m_selected;

    public string text
    {
        get { return m_text; }
        set
        {
            m_text = value ?? "";
            if ((object)label == null && (object)gameObject != null)
                label = GetComponentInChildren<UILabel>();
            if ((object)label != null)
                label.text = m_text;
        }
    }

    public bool selected
    {
        get { return m_selected; }
        set { m_selected = value; }
    }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";

    private string m_selection;

    public string selection
    {
        get { return m_selection; }
        set
        {
            if (value == m_selection)
                return;
            m_selection = value;
            if (eventReceiver != null)
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIScrollBar : MonoBehaviour
{
    private float m_scrollValue;

    public float scrollValue
    {
        get { return m_scrollValue; }
        set { m_scrollValue = Mathf.Clamp(value, 0f, 1f); }
    }
}

public class UIPanel : MonoBehaviour
{
    private Vector4 m_clipRange;

    public Vector4 clipRange
    {
        get { return m_clipRange; }
        set { m_clipRange = value; }
    }
}

public class UICamera : MonoBehaviour
{
    public static int currentTouchID = -1;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static GameObject fallThrough;
}
