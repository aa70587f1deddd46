/*
 * Trigger region that removes projectiles entering it. Plain Bullets, unless they also carry
 * Weenus or BawsBullet, along with SinewaveBullets and ShotgunPellets get Dead(true), while
 * Absorbers get Dead(false).
 */
using UnityEngine;

public class Unspawner : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.GetComponent<Bullet>() != null)
        {
            if (col.GetComponent<Weenus>() == null && col.GetComponent<BawsBullet>() == null)
            {
                col.GetComponent<Bullet>().Dead(true);
            }
        }
		if (col.GetComponent<SinewaveBullet>() != null)
		{
			col.GetComponent<SinewaveBullet>().Dead(true);
		}
        if (col.GetComponent<ShotgunPellet>() != null)
        {
			col.GetComponent<ShotgunPellet>().Dead(true);
        }
        if (col.GetComponent<Absorber>() != null)
        {
			col.GetComponent<Absorber>().Dead(false);
        }
    }
}
