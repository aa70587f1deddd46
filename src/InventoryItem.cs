/*
 * Data asset for one shop item, holding the sprites and text the shop shows and the stat values
 * for the tap, barrier, bomb, orbiter, harvester and combo skills.
 */
using UnityEngine;

public class InventoryItem : ScriptableObject {

	/// <summary>
	/// ShopSlot shows itemUISpritePurchased on an unlocked slot and in the shop preview, and swaps
	/// in itemUiSpriteGreyed once the item is owned.
	/// </summary>
	public UISprite itemUiSpriteGreyed;
	public UISprite itemUISpritePurchased;
	/// <summary>
	/// itemName is sent as the "itemName" analytics value on purchase, and itemDescription fills
	/// the shop's description label.
	/// </summary>
	public string itemName;
	public string itemDescription;

	public int level;
	public int shieldHp;
	public float focusIframes;

	//Tap
	public float itemStrikePower;
	public float strikeBase;
	public float strikeArea;
	public float tapChargeSpeed;

	//Barrier
	public float itemBarrierPower;
	public float itemBarrierDeflectionPower;
	public float barrierFrequency;
	public float barrierLongevity;
	public float barrierMaxFuel;
	public float barrierRechargeRate;
	public float barrierMaxLength;
	public float powerupEffectiveness;
	public int barrierMax;

	//Bomb
	public float itemBombPower;
	public float bombExplosionSpeed;
	public float bombArea;
	public float slowPercentage;
	public float slowTime;
	public float bombDamageUp;
	public float bombSetFaster;

	//Number of skills
	public int orbiter;
	public float orbiterFireRate;
	public float orbiterBulletDmg;
	public int orbiterDefenseDmg;
	public float orbiterSpeed;

	public int harvester;
	public float harvesterSpeed;
	public float harvesterDmg;

	public float comboTime;
	public float comboDmg;

	public string skill;
	public Vector3 scale = Vector3.one;

}
