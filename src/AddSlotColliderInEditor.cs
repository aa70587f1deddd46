/*
 * Editor-time helpers for a shop slot object. They add a surrounding checker prefab and a
 * surrounding piece collider prefab from Resources as children, and remove a UIPlaySound. Each
 * prefab is added only when no child already has the matching component. ExecuteInEditMode lets
 * the script run on objects in the editor, and Update is empty.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddSlotColliderInEditor : MonoBehaviour {

    void Update () {
    }

    void AddSlotChecker() {
        // Searches this object and its active descendants. A Rigidbody2D anywhere among them
        // counts as an existing checker, so a second one is never added.
        Transform[] children = this.GetComponentsInChildren<Transform>();
        foreach(Transform child in children) {
            if(child.GetComponent<Rigidbody2D>() != null) {
                return;
            }
        }
        Debug.Log("Attaching a slot checker to " + this.gameObject.name);
        Object surroundChecker = Resources.Load("Prefabs/Store/SurroundingChecker");
        GameObject surroundObj = (GameObject)Instantiate(surroundChecker, this.gameObject.transform.position, Quaternion.identity);
        surroundObj.transform.SetParent(this.gameObject.transform);
        // Reset after parenting so the clone's local scale is 1, whatever the parent's scale.
        surroundObj.transform.localScale = Vector3.one;
        surroundObj.gameObject.SetActive(true);
    }

    void AddSlotCollider() {
        Transform[] children = this.GetComponentsInChildren<Transform>();
        foreach(Transform child in children) {
            if(child.GetComponent<CircleCollider2D>() != null) {
                return;
            }
        }
        Debug.Log("Attaching a slot collider to " + this.gameObject.name);
        GameObject slotObj;
        Object slotPiece = Resources.Load("Prefabs/Store/SurroundingPieceCollider");
        slotObj = (GameObject)Instantiate(slotPiece, this.gameObject.transform.position, Quaternion.identity);
        slotObj.transform.SetParent(this.gameObject.transform);
        slotObj.transform.localScale = Vector3.one;
        slotObj.gameObject.SetActive(true);
    }

    void RemoveUISound() {
        if(this.GetComponent<UIPlaySound>() != null) {
            Debug.Log("Removing UI Sound from shop slot");
            // DestroyImmediate is used because code running in edit mode cannot rely on the
            // deferred Destroy.
            DestroyImmediate(this.GetComponent<UIPlaySound>());
        }
    }
}
