// Stand-in for NGUI (the UI plug-in): the widgets the game and the host use (UILabel, UISprite,
// UITexture, UIPanel, UIInput, UIButton, UIEventTrigger) as plain components holding their state,
// EventDelegate lists, and UICamera's click: UICamera.Click(target) (non-Unity; the host's `click`
// and the tests call it) sets UICamera.selectedObject and hoveredObject to the target, then sends
// OnClick to the target and up its parents, as the dialogs' OnClick() handlers expect; a UIButton
// or UIEventTrigger runs its onClick list when its own object is the one clicked. There is no
// drawing: labels keep their text (BBCode included) as given.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>NGUI's list-of-callbacks entry (used by UIInput.onChange, UIEventTrigger.onClick...).</summary>
public class EventDelegate
{
    public delegate void Callback();

    Callback callback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }

    public bool isValid { get { return callback != null; } }

    public bool Execute()
    {
        if (callback == null) return false;
        callback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return callback == null;
        var cb = obj as Callback;
        if (cb != null) return callback != null && callback.Equals(cb);
        var ed = obj as EventDelegate;
        if (ed != null) return ReferenceEquals(this, ed) || (callback != null && callback.Equals(ed.callback));
        return false;
    }
    public override int GetHashCode() { return callback == null ? 0 : callback.GetHashCode(); }
    public override string ToString() { return callback == null ? "[delegate]" : callback.Method.DeclaringType.Name + "/" + callback.Method.Name; }

    /// <summary>Runs every valid entry in order; one-shot entries are removed after running.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            var del = list[i];
            if (del == null) { list.RemoveAt(i); continue; }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue; // the list changed under us
            if (del.oneShot) { list.RemoveAt(i); continue; }
            i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (var d in list) if (d != null && d.isValid) return true;
        return false;
    }

    /// <summary>Adds the callback unless it is already in the list (then returns that entry).</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (var d in list) if (d != null && d.Equals(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }
}

/// <summary>Base of widgets and panels: something with an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }

    /// <summary>Sizes the widget to its content; the stand-in has no art, so it keeps its size.</summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;

    /// <summary>The text as given, NGUI BBCode ([ff0000]..[-]) included; null becomes "".</summary>
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    /// <summary>Clip rectangle: x, y = centre, z, w = size.</summary>
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

/// <summary>A text field. Setting value raises onChange when the value changes; its label (if
/// any) shows the value, or defaultText while the value is empty.</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";

    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value ?? ""; UpdateLabel(); }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue) return;
            mValue = v;
            UpdateLabel();
            if (current == null && EventDelegate.IsValid(onChange))
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }

    public bool isSelected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
        }
    }

    void Start() { UpdateLabel(); }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}

/// <summary>Runs its delegate lists on the NGUI events its object receives.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // The click travels up from the clicked object; only the clicked object's own trigger runs.
    void OnClick() { if (UICamera.hoveredObject == gameObject) Run(onClick); }

    void Run(List<EventDelegate> list)
    {
        if (current != null || !enabled) return;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = null; }
    }
}

/// <summary>A button: a click on its object runs its onClick list (while enabled).</summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

    // The click travels up from the clicked object; only the clicked object's own button runs.
    void OnClick()
    {
        if (current != null || !isEnabled || UICamera.hoveredObject != gameObject) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UICamera : MonoBehaviour
{
    static GameObject mSelected;

    /// <summary>The object that last received a click (or was selected, e.g. an input).</summary>
    public static GameObject selectedObject
    {
        get { return mSelected != null ? mSelected : null; }
        set { mSelected = value; }
    }

    /// <summary>The object under the pointer: the last clicked one here.</summary>
    public static GameObject hoveredObject;

    /// <summary>Non-Unity: a click on target (an active object). Sets selectedObject and
    /// hoveredObject to it, then sends OnClick to it and up its parents (SendMessageUpwards). Returns false, doing nothing, for a missing or inactive
    /// target.</summary>
    public static bool Click(GameObject target)
    {
        if (target == null || !target.activeInHierarchy) return false;
        hoveredObject = target;
        selectedObject = target;
        target.SendMessageUpwards("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }
}
