// Small helpers the scene builders share: what a Unity scene or prefab file would hold, made in code.
using UnityEngine;

public static class Kit
{
    // A named object under a parent (or at the root when parent is null), at a local position.
    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // A named object carrying component T; returns the component.
    public static T Make<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    // Same, with a tag.
    public static GameObject Tagged(string name, string tag, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = Make(name, parent, x, y);
        go.tag = tag;
        return go;
    }

    // An object that starts inactive (built now, wakes when something activates it).
    public static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A UILabel object with its text.
    public static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        var label = Make<UILabel>(name, parent, x, y);
        label.text = text;
        return label;
    }

    // A UISprite object with its sprite name.
    public static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
    {
        var sprite = Make<UISprite>(name, parent, x, y);
        sprite.spriteName = spriteName;
        return sprite;
    }

    // A button: UIButton + UISprite, its onClick calling target.method (when target is given). (No BoxCollider: the
    // engine stand-in has none, and the host's click needs no raycast.)
    public static UIButton Button(string name, GameObject parent, MonoBehaviour target = null, string method = null,
        float x = 0, float y = 0)
    {
        var go = Make(name, parent, x, y);
        var sprite = go.AddComponent<UISprite>();
        sprite.spriteName = name;
        var button = go.AddComponent<UIButton>();
        button.normalSprite = name;
        if (target != null) OnClick(button, target, method);
        return button;
    }

    // Adds target.method to a button's onClick.
    public static UIButton OnClick(UIButton button, MonoBehaviour target, string method)
    {
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    // A slider at a value, its onChange calling target.method (when target is given).
    public static UISlider Slider(string name, GameObject parent, float value, MonoBehaviour target = null,
        string method = null, float x = 0, float y = 0)
    {
        var go = Make(name, parent, x, y);
        var slider = go.AddComponent<UISlider>();
        Sprite("Foreground", go, "sliderFg");
        slider.value = value;
        if (target != null) slider.onChange.Add(new EventDelegate(target, method));
        return slider;
    }

    // Adds target.method to a tweener's onFinished.
    public static T OnFinished<T>(T tween, MonoBehaviour target, string method) where T : UITweener
    {
        tween.onFinished.Add(new EventDelegate(target, method));
        return tween;
    }

    // A tween component on an object, with its duration and style.
    public static T Tween<T>(GameObject go, float duration = 0.3f, UITweener.Style style = UITweener.Style.Once)
        where T : UITweener
    {
        var tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.style = style;
        return tween;
    }

    // A blank placeholder sound.
    public static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // A particle-system object (art is a placeholder).
    public static GameObject Particles(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = Make(name, parent, x, y);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    // A root object outside every scene (a prefab): it never runs; Instantiate copies it.
    public static GameObject Prefab(string name)
    {
        return Engine.Prefab(name);
    }
}
