/*
 * Hides the assigned object when OnClick is called, if it is shown.
 */
using UnityEngine;

public class ClickToDetactivate : MonoBehaviour 
{
	public GameObject objectToDeactivate;
	

		void OnClick()
	{
		if(objectToDeactivate.activeSelf == true)
		{
			objectToDeactivate.SetActive(false);
		}
	}
}
