using System.Collections;
using UnityEngine;

public class TapCollider : MonoBehaviour
{
	private void Awake()
	{
		this.thisSprite = base.GetComponent<tk2dSprite>();
		if (base.GetComponent<CircleCollider2D>() != null)
		{
			this.thisCollider = base.GetComponent<CircleCollider2D>();
		}
	}

	private void OnEnable()
	{
		// Each tapRadius level adds 24% to scale; level 5 gives 2.2.
		float num = 1f + (float)GameState.playerStats.tapRadius * 0.24f;
		this.thisSprite.scale = new Vector2(num, num);
		// Radius follows the sprite's scale, so the hit circle grows with the marker.
		this.thisCollider.radius = 35.45f * this.thisSprite.scale.x;
		base.StartCoroutine(this.ClearTap());
	}

	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	private IEnumerator ClearTap()
	{
		yield return new WaitForSeconds(0.1f);
		PoolManager.Instance.DespawnTapCollider();
		base.gameObject.SetActive(false);

		yield break;
	}

	private tk2dSprite thisSprite;

	private Color defaultColor;

	private CircleCollider2D thisCollider;
}
