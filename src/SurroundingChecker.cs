/*
 * A child trigger of a ShopSlot that adds each other slot whose child collider enters it to the
 * parent's surroundingSlotsList, which drives neighbour unlocking. Each enter event adds the slot
 * again, and there is no duplicate check.
 */
using UnityEngine;

public class SurroundingChecker : MonoBehaviour 
{
    ShopSlot slot;

    void Awake () 
	{
		slot = transform.parent.GetComponent<ShopSlot>();
	}

	//Detects surrounding sla
	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.transform.parent.gameObject.GetComponent<ShopSlot>())
        {
            ShopSlot otherSlot = other.transform.parent.gameObject.GetComponent<ShopSlot>();

			//checks if slot is its self
			if(otherSlot != slot)
            	slot.surroundingSlotsList.Add(otherSlot);
        }
    }
}
