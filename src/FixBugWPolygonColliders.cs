/*
 * At start, in edit and play mode, keeps the first PolygonCollider2D on this object and destroys
 * every other one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixBugWPolygonColliders : MonoBehaviour 
{
	void Start () 
	{
		PolygonCollider2D[] pc = gameObject.GetComponents<PolygonCollider2D>();
		bool keptFirst = false;
		
		foreach (PolygonCollider2D p in pc)
		{
			if (!keptFirst)
			{
				keptFirst = true;							
			}
			
			else
			{
				DestroyImmediate(p);
			}
		}
	}
}
