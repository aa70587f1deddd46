using UnityEngine;

public class WallCode : MonoBehaviour
{
	public bool sideWall;
	
	// Reflects bean and prematurely kills any proj bullets.
	void OnCollisionEnter2D(Collision2D other)
    {
		// Beans bounce by flipping x off side walls and y off the others; friendly bullets die on contact.
		if (other.gameObject.GetComponent<Bean>() !=null)
			other.gameObject.GetComponent<Bean>().direction = Vector2.Scale(other.gameObject.GetComponent<Bean>().direction, sideWall ? new Vector2(-1, 1) : new Vector2(1, -1));
		
		if (other.gameObject.GetComponent<FriendlyBullet>()!= null)
			other.gameObject.GetComponent<FriendlyBullet>().Dead ();
    }
}
