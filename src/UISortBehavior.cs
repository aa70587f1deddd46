/*
 * Keeps this renderer drawn just behind an NGUI widget by setting, each LateUpdate, every
 * material's render queue to one less than the widget's draw call.
 */
using UnityEngine;

public class UISortBehavior : MonoBehaviour {

    #region SerializedFields
    public UIWidget widgetInFrontOfMe;
    #endregion
    #region LocalReferences
    [System.NonSerialized]
    private Renderer m_renderer;
    #endregion
    private void Awake()
    {
        m_renderer = GetComponent<Renderer>();
    }
    private void LateUpdate()
    {
        if(widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null)
        {
            // Lower queues draw first, so a widget queue of 3000 puts these materials at 2999;
            // nothing changes while the widget has no draw call.
            int q = widgetInFrontOfMe.drawCall.renderQueue - 1;
            foreach (Material mat in m_renderer.materials)
            {
                mat.renderQueue = q;
            }
        }
    }
}
