/*
 * Positions this object's children as spawn points just outside one screen edge, chosen by side.
 * It works in world units taken from the main camera. The top and bottom points are spread evenly
 * across the width, and the left and right points are stacked up the height.
 */
using UnityEngine;

public class SpawnPtDistributer : MonoBehaviour
{
	// position the gameobject that holds this class and all children along their respective side of the screen

	float spawnPtScreenWidth, spawnPtScreenHeight;

	public enum Side
	{
		left,
		right,
		top,
		bottom
	}
	public Side side;

	Transform[] spawnPt;
	int offset = 150;

	void Awake()
	{
		Camera cam = Camera.main;
		Vector3 topleft = cam.ViewportToWorldPoint(new Vector3(0f, 0.9f, 0f));
		Vector3 topright = cam.ViewportToWorldPoint(new Vector3(1f, 0.9f, 0f));
		Vector3 bottomright = cam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f));
		Vector3 bottomleft = cam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
		
		spawnPtScreenWidth = (topright - topleft).magnitude;
		spawnPtScreenHeight = (topright - bottomright).magnitude;
		
		// The array only mirrors the children and is not read anywhere outside Awake.
		spawnPt = new Transform[transform.childCount]; // child count array
				
		if (side == Side.top)
		{
			// Dividing by count-1 puts the first and last points at both ends of the width. A
			// single child sits at the left end.
			float newWidth = spawnPtScreenWidth / Mathf.Max(1, transform.childCount - 1);
			
			for (int i = 0; i < transform.childCount; i++)
			{
				spawnPt[i] = transform.GetChild(i);
				// x starts at world 0, not at topleft.x. With 5 children and a width of 1800, the
				// points land at 0, 450, 900, 1350 and 1800, placed 150 units above the 0.9 line.
				spawnPt[i].transform.position = new Vector2(newWidth * i, topleft.y + offset);	
			}
		}
	
		if (side == Side.bottom)
		{
			float newWidth = spawnPtScreenWidth / Mathf.Max(1, transform.childCount - 1);
			
			for (int i = 0; i < transform.childCount; i++)
			{
				spawnPt[i] = transform.GetChild(i);
				spawnPt[i].transform.position = new Vector2(newWidth * i, bottomleft.y - offset);	
			}
		}
		
		if (side == Side.left)
		{
			// The vertical layout: step = h/n and padding = (h - step)/n, and each point sits at
			// padding*1.5*i + step*0.2. With h = 972 and 4 children, that gives y of about 48.6,
			// 322.0, 595.4 and 868.7.
			float newHeightStep = spawnPtScreenHeight / transform.childCount;
			float screenAdjustment = spawnPtScreenHeight - newHeightStep;
			float paddingAmount = screenAdjustment / transform.childCount;
				
			for (int i = 0; i < transform.childCount; i++)
			{
				spawnPt[i] = transform.GetChild(i);
				// x is 150 units left of the screen's left edge, so the points sit just off
				// screen.
				spawnPt[i].transform.position = new Vector2(topleft.x - offset, paddingAmount * 1.5f * i + newHeightStep * 0.2f);	
			}
		}
	
		if (side == Side.right)
		{
			float newHeightStep = spawnPtScreenHeight / transform.childCount;
			float screenAdjustment = spawnPtScreenHeight - newHeightStep;
			float paddingAmount = screenAdjustment / transform.childCount;
			
			for (int i = 0; i < transform.childCount; i++)
			{
				spawnPt[i] = transform.GetChild(i);
				// Mirrors the left side, 150 units past the right edge, with the same y spacing.
				spawnPt[i].transform.position = new Vector2(topright.x + offset, paddingAmount * 1.5f * i + newHeightStep * 0.2f);	
			}
		}
	}	
}
