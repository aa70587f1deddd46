// Stand-in for NGUI's helpers and scrolling (NGUITools, NGUIMath, SpringPanel, UIScrollView, UICenterOnChild): written
// from the game's callers.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates prefab under parent, reset to the parent's origin, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    /// <summary>The first T on go or one of its parents (active or not).</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    /// <summary>Raises the depth of every widget on go and its children; returns how many were changed.</summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null) return 0;
        UIWidget[] widgets = go.transform.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget w in widgets) w.depth += adjustment;
        return widgets.Length;
    }
}

public static class NGUIMath
{
    /// <summary>Puts trans (a UI object) over target as the main camera sees it.</summary>
    public static void OverlayPosition(Transform trans, Transform target)
    {
        OverlayPosition(trans, target.position, Camera.main);
    }

    /// <summary>Puts trans (a UI object) where worldCam shows worldPos, through the UI camera; trans keeps its z.</summary>
    public static void OverlayPosition(Transform trans, Vector3 worldPos, Camera worldCam)
    {
        Camera uiCam = UICamera.mainCamera;
        if (uiCam == null) uiCam = worldCam;
        Vector3 p = uiCam.ViewportToWorldPoint(worldCam.WorldToViewportPoint(worldPos));
        trans.position = new Vector3(p.x, p.y, trans.position.z);
    }
}

/// <summary>Springs a panel's local position toward a target over a few frames, then turns itself off.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        t.localPosition = t.localPosition + (target - t.localPosition) * (1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((target - t.localPosition).magnitude < 0.1f)
        {
            t.localPosition = target;
            enabled = false;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public Movement movement = Movement.Horizontal;

    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }
}

/// <summary>Centres its panel (the nearest UIPanel above it) on a chosen child by springing the panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        Transform pt = panel.cachedTransform;
        Vector3 offset = pt.InverseTransformPoint(target.position);
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv != null && !sv.canMoveHorizontally) offset.x = 0f;
        if (sv != null && !sv.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength);
    }
}
