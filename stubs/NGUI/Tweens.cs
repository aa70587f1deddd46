// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenScale): written from the game's
// callers. A tween runs while its component is enabled (one that is enabled at scene start plays forward from its
// start), waits `delay`, then moves its factor over `duration` seconds of unscaled time (so it also runs while the
// game is paused). A Once tween that reaches its end disables itself and runs onFinished with UITweener.current set.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mDelayLeft;

    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp(value, 0f, 1f); } }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        if (!enabled) { enabled = true; mStarted = false; }
    }

    /// <summary>Back to the start of the current direction (the "from" end when playing forward), shown at once.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }

        mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp(mFactor, 0f, 1f);
            OnUpdate(mFactor);
            enabled = false;
            UITweener before = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = before; }
        }
        else
        {
            mFactor = Mathf.Clamp(mFactor, 0f, 1f);
            OnUpdate(mFactor);
        }
    }

    /// <summary>Shows the tweened value at factor f (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float f);
}

/// <summary>Fades the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
    }
}

/// <summary>Tints the widget on its object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}

/// <summary>Moves its object's local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

/// <summary>Scales its object's local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}
