// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UIPanel, UIDrawCall, UIRoot, UIGrid):
// written from the game's callers. Nothing is drawn; each widget keeps its values in serialised fields so copies keep them.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    public int depth;
    UIDrawCall mDrawCall;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }

    /// <summary>The draw call that would render this widget: none while hidden, else queue 3000 + depth.</summary>
    public UIDrawCall drawCall
    {
        get
        {
            if (!isActiveAndEnabled) return null;
            if (mDrawCall == null) mDrawCall = new UIDrawCall();
            mDrawCall.renderQueue = 3000 + depth;
            return mDrawCall;
        }
    }

    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    public Type type = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value; } }
}

public class UIPanel : UIRect
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    [SerializeField] float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
}

public class UIDrawCall
{
    public enum Clipping { None, SoftClip }
    public int renderQueue;
}

public class UIRoot : MonoBehaviour { }

public class UIGrid : MonoBehaviour { }
