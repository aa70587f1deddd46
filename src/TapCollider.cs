/*
 * Tap hit area that sizes its sprite and circle collider from the player's tap radius stat on each
 * enable, then despawns itself after a tenth of a second.
 */
using System.Collections;
using UnityEngine;

public class TapCollider : MonoBehaviour
{
	private void Awake()
	{
		thisSprite = GetComponent<tk2dSprite>();
		if (GetComponent<CircleCollider2D>() != null)
		{
			thisCollider = GetComponent<CircleCollider2D>();
		}
	}

	private void OnEnable()
	{
		// Each tapRadius point adds 0.24 scale, so tapRadius 5 gives 2.2.
		float scale = 1f + GameState.playerStats.tapRadius * 0.24f;
		thisSprite.scale = new Vector2(scale, scale);
		// The radius follows the sprite scale: 35.45 × 2.2 gives about 77.99.
		thisCollider.radius = 35.45f * thisSprite.scale.x;
		StartCoroutine(ClearTap());
	}

	private void Start()
	{
		gameObject.SetActive(false);
	}

	private IEnumerator ClearTap()
	{
		yield return new WaitForSeconds(0.1f);
		PoolManager.Instance.DespawnTapCollider();
		gameObject.SetActive(false);
	}

	private tk2dSprite thisSprite;

	private Color defaultColor;

	private CircleCollider2D thisCollider;
}
