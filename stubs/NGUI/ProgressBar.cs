// Stand-in for NGUI's UIProgressBar and UISlider: written from the game's callers. The host moves a slider by
// setting value; onChange runs (with UIProgressBar.current set) whenever the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp(value, 0f, 1f);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar before = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = before; }
        }
    }
}

public class UISlider : UIProgressBar { }
