/*
 * Test sprite that checks points against its bounds and recolours itself. It turns red at Start if
 * the focus lies inside the bounds built there, flashes blue for 0.1 s when a click lands inside
 * them, and turns yellow when the click falls inside the sprite's own GetBounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dot : MonoBehaviour 
{
	tk2dSprite thisSprite;
	Bounds bounds;
	
	void Awake () 
	{
		thisSprite = GetComponent<tk2dSprite>();	
	}
	
	// Use this for initialization
	void Start () 
	{
		bounds = new Bounds(transform.TransformPoint(thisSprite.GetBounds().center), transform.TransformPoint(thisSprite.GetBounds().size));
		print("Bounds: "+bounds);
		print("sprite bounds: "+thisSprite.GetBounds());
		
		if(bounds.Contains(Focus.focusPos))
		{
			print(gameObject.name+ " is inside the bounds");
			thisSprite.color = Color.red;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
		{
			// Screen coordinates are converted to world space so they can be compared with the
			// bounds.
			Vector2 mousePos = (Vector2)Camera.main.ScreenToWorldPoint((Vector2)Input.mousePosition);
			
			print("mouse pos: "+mousePos);
			if(bounds.Contains(mousePos))
			{
				print(gameObject.name+ " is inside the bounds");
				thisSprite.color = Color.blue;
				StartCoroutine(ReturnColor());
			}
			
			if(thisSprite.GetBounds().Contains(mousePos))
			{
				print(gameObject.name+ " is inside the bounds");
				thisSprite.color = Color.yellow;
			}
		}
		
	}
	
	IEnumerator ReturnColor()
	{
		yield return new WaitForSeconds(0.1f);
		thisSprite.color = Color.white;
	}
	
}
