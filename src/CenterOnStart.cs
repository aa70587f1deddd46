using UnityEngine;

public class CenterOnStart : MonoBehaviour {

    void Start () {
        UICenterOnChild child = NGUITools.FindInParents<UICenterOnChild>(this.gameObject);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);

        // UICenterOnChild is used when enabled. Otherwise a clipped panel is sprung so this object
        // sits at its centre.
        if(child != null) {
            if(child.enabled) {
                child.CenterOn(transform);
            }
        } else if(panel != null && panel.clipping != UIDrawCall.Clipping.None) {
            // Figure out the difference between the chosen child and the panel's center in local coordinates

            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // The panel's position less the object's panel-local position brings the object to
            // the panel origin.
            Vector3 pos = panel.cachedTransform.localPosition - panel.cachedTransform.InverseTransformPoint(transform.position);

            if(!sv.canMoveHorizontally) pos.x = panel.cachedTransform.localPosition.x;
            if(!sv.canMoveVertically) pos.y = panel.cachedTransform.localPosition.y;

            // 6 is the spring strength; higher settles faster.
            SpringPanel.Begin(panel.cachedGameObject, pos, 6.0f);
        }
    }
}
