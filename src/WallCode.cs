using UnityEngine;

public class WallCode : MonoBehaviour
{
	public bool sideWall;
	
	// Reflects bean and prematurely kills any proj bullets.
	void OnCollisionEnter2D(Collision2D other)
    {
		// Beans bounce by reversing their whole direction vector; friendly bullets die on contact.
		if (other.gameObject.GetComponent<Bean>() !=null)
			other.gameObject.GetComponent<Bean>().direction *= -1;
		
		if (other.gameObject.GetComponent<FriendlyBullet>()!= null)
			other.gameObject.GetComponent<FriendlyBullet>().Dead ();
    }
}
