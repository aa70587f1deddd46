/*
 * Spawns copies of the dot prefab at random screen positions more than 200 units from
 * Focus.focusPos. SpawnDot makes one every 0.01 s while the object is active. GetRandoPos keeps
 * calling RollRandomPosition until the point and its four bounds-corner offsets are all far
 * enough, with no cap on attempts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DotMaker : MonoBehaviour 
{
	public GameObject dot;
	tk2dSprite thisSprite;
	
	void Awake () 
	{
		thisSprite = dot.GetComponent<tk2dSprite>();	
	}
	
	// Use this for initialization
	void Start () 
	{
	}

	IEnumerator  SpawnDot()
	{
		while(gameObject.activeSelf)
		{
			// The prefab's colour is set before each copy, so every copy is instantiated white.
			thisSprite.color = Color.white;
			Vector2 pos = GetRandoPos(0f, 0f);
			Instantiate(dot, pos, Quaternion.identity);
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	private Vector2 GetRandoPos(float extraX, float extraY)
    {
		//this is the generic distance away from the player to spawn
		float distanceAway = 200;
        Vector2 pos = RollRandomPosition(extraX, extraY);
        while ((Vector3.Distance(Focus.focusPos, pos) <= distanceAway) ||
            (Vector3.Distance(Focus.focusPos, pos + new Vector2(thisSprite.GetBounds().min.x, thisSprite.GetBounds().max.y)) <= distanceAway) ||
            (Vector3.Distance(Focus.focusPos, pos + new Vector2(thisSprite.GetBounds().max.x, thisSprite.GetBounds().max.y)) <= distanceAway) ||
            (Vector3.Distance(Focus.focusPos, pos + new Vector2(thisSprite.GetBounds().min.x, thisSprite.GetBounds().min.y)) <= distanceAway) ||
            (Vector3.Distance(Focus.focusPos, pos + new Vector2(thisSprite.GetBounds().max.x, thisSprite.GetBounds().min.y)) <= distanceAway))

        {
            pos = RollRandomPosition(extraX, extraY);
        }
        return pos;
    }

    protected Vector2 RollRandomPosition(float extraX, float extraY)
    {
        // The margin on each side is the sprite's max extent plus the extra offset. For example,
        // max.x of 16 with no extra on a 1080-wide screen gives x in 16–1064.
        float xOffSetSpawnPoint = thisSprite.GetBounds().max.x + extraX;
        float yOffSetSpawnPoint = thisSprite.GetBounds().max.y + extraY;

        Vector2 randomPos = new Vector2(Random.Range(xOffSetSpawnPoint, Focus.screenWidth - xOffSetSpawnPoint),
                                                                           Random.Range(yOffSetSpawnPoint, Focus.screenHeight - yOffSetSpawnPoint));
        return randomPos;
    }
	
}
