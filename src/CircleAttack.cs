/*
 * Circle placed on the focus at Start that shrinks each frame and grows when hit; grown past 2.5
 * it stuns the splitter through one shield, enables the other and hides itself, and shrunk to 0.25
 * it enables its collider and asks the splitter to circle again.
 */
using UnityEngine;

public class CircleAttack : Enemy
{
	private float sizeToBreak = 2.5f;

	private float rateOfShrink = 0.0025f;

	private Vector2 defaultSize;

	private CircleCollider2D circleCol;

	public Splitter3Shield shield;

	public Splitter3Shield shield2;

	public Splitter3 splitter3;

	public override void Awake()
	{
		base.Awake();
		defaultSize = thisSprite.scale;
		circleCol = GetComponent<CircleCollider2D>();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		circleCol.enabled = false;
		thisSprite.scale = defaultSize;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		thisSprite.scale = defaultSize;
	}

	public override void Start()
	{
		base.Start();
		transform.position = Focus.focusPos;
	}

	public void GrowOnHit(int damage)
	{
		// Damage 4 gives 0.18 before the hp term; damage above 40 makes the growth negative.
		float growth = 0.2f - damage * 0.005f;
		float hpShrink = splitter3.ScaleBasedOnHp(0f, 0.025f);
		thisSprite.scale = new Vector2(thisSprite.scale.x + growth - hpShrink, thisSprite.scale.y + growth - hpShrink);
	}

	public override void Update()
	{
		base.Update();
		if (thisSprite.scale.x >= sizeToBreak)
		{
			shield.StunSplitter();
			shield2.EnableShield2();
			gameObject.SetActive(false);
		}
		else if (thisSprite.scale.x > 0.25f)
		{
			thisSprite.scale = new Vector2(thisSprite.scale.x - rateOfShrink, thisSprite.scale.y - rateOfShrink);
		}
		else if (thisSprite.scale.x <= 0.25f)
		{
			// This runs every frame while the circle is small, not once.
			splitter3.CircleAgainIfHits();
			circleCol.enabled = true;
		}
	}
}
