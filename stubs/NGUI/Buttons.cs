// Stand-in for NGUI's click handling (EventDelegate, UICamera, UIButtonColor, UIButton, UICenterOnClick, UIPlaySound):
// written from the game's callers. The host clicks an object with UICamera.Click; nothing is raycast.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A target + method name (called by reflection, public or private, no arguments), or a plain callback.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    CallbackHolder mCallback;   // not [Serializable]: copies share it instead of deep-copying the delegate

    class CallbackHolder { public Callback call; }

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
    public EventDelegate(Callback call) { mCallback = new CallbackHolder { call = call }; }

    public void Execute()
    {
        if (mCallback != null) { mCallback.call(); return; }
        if (target == null) return;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(target, null); return; }
        }
        Debug.LogError("EventDelegate: no method " + methodName + "() on " + target.GetType().Name);
    }

    /// <summary>Runs each delegate in turn; an exception is logged and the next one still runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            try { list[i].Execute(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>The camera of the most recently enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = list.Count - 1; i >= 0; i--)
                if (list[i] != null && list[i].isActiveAndEnabled) return list[i].GetComponent<Camera>();
            return null;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>
    /// The player clicks go: an inactive object or a disabled button ignores it (false). Otherwise UIButton.current is
    /// set, the button's onClick runs, OnClick is sent to the object, and current is cleared.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) return false;
        UIButton.current = button;
        try
        {
            if (button != null) EventDelegate.Execute(button.onClick);
            go.SendMessage("OnClick");
        }
        finally { UIButton.current = null; }
        return true;
    }
}

/// <summary>Tints the widget on tweenTarget (default: its own object) by state. Colours change at once.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    [SerializeField] protected Color mDefaultColor = Color.white;
    [SerializeField] protected State mState = State.Normal;
    [SerializeField] bool mInitDone;

    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; if (mState == State.Normal) Apply(); }
    }

    public virtual void SetState(State state, bool instant) { Init(); mState = state; Apply(); }

    /// <summary>On first use the default colour is taken from the target widget, as the inspector would show it.</summary>
    protected void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        OnInit();
    }

    protected virtual void OnInit()
    {
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) mDefaultColor = w.color;
    }

    protected virtual void Apply()
    {
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w == null) return;
        w.color = mState == State.Hover ? hover : mState == State.Pressed ? pressed : mState == State.Disabled ? disabledColor : mDefaultColor;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    [SerializeField] string mNormalSprite;
    [SerializeField] bool mIsEnabled = true;

    /// <summary>False when switched off or the component is disabled; a disabled button ignores clicks.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; SetState(value ? State.Normal : State.Disabled, true); }
    }

    public string normalSprite
    {
        get { Init(); return mNormalSprite; }
        set { Init(); mNormalSprite = value; if (mState == State.Normal) Apply(); }
    }

    protected override void OnInit()
    {
        base.OnInit();
        UISprite s = tweenTarget.GetComponent<UISprite>();
        if (string.IsNullOrEmpty(mNormalSprite) && s != null) mNormalSprite = s.spriteName;
    }

    protected override void Apply()
    {
        base.Apply();
        UISprite s = tweenTarget.GetComponent<UISprite>();
        string name = mState == State.Hover && !string.IsNullOrEmpty(hoverSprite) ? hoverSprite : mNormalSprite;
        if (s != null && !string.IsNullOrEmpty(name)) s.spriteName = name;
    }
}

/// <summary>Centres the scroll view on this object when it is clicked.</summary>
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled) center.CenterOn(transform);
    }
}

public class UIPlaySound : MonoBehaviour { }
