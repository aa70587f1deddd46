/*
 * One node of the skill tree shop. Awake caches the icon and button, registers the slot with
 * ShopManager when it has an item, and adds a hidden particle child. Neighbours in
 * surroundingSlotsList, which SurroundingChecker fills, become unlocked once this slot's item is
 * owned. AddShopItem draws the slot by state: hidden while locked, dark and clickable while
 * unlocked, and greyed once owned. PurchaseItem spends a point, adds the item, and refreshes every
 * slot after the save completes.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Analytics;

public class ShopSlot : MonoBehaviour
{
	public InventoryItem thisItem;

	[HideInInspector]
    public ShopManager shopManager;

	[HideInInspector]
	public UISprite iconSprite;
	private UIButton slotButton;
	private UIButton buttonSprite;

	private GameObject iconGameObject;

	private bool firstUnlock;
	public bool startingSlot;

	[HideInInspector]
	public List<ShopSlot> surroundingSlotsList = new List<ShopSlot>();

	// New Slot unlocked changes
	public bool unlocked;
	private GameObject thisCeleParty;

	private GameObject surroundingChecker;

	private bool firstLoad = true;

	public bool playedParticle;

	private void Awake()
	{
		//set slot0 to unlocked
		if (startingSlot) 
		{
			// Setting playedParticle here means the starting node never plays the celebration
			// effect.
			unlocked = true;
			playedParticle = true;
		}

		firstUnlock = true;

        iconGameObject = transform.Find("Icon").gameObject;
        iconSprite = transform.Find("Icon").GetComponentInChildren<UISprite>();
        iconSprite.transform.localPosition = new Vector2(0f, 5f);

        slotButton = GetComponent<UIButton>();
		// Buttons start disabled and icons hidden; only AddShopItem on an unlocked slot turns them
		// on, so locked slots stay invisible and unclickable.
		slotButton.isEnabled = false;
        iconSprite.gameObject.SetActive(false);
        shopManager = GameObject.FindGameObjectWithTag("ShopManager").GetComponent<ShopManager>();

		// Slots without an item are not registered, so AddItemsToSlots never refreshes them and
		// OnClick ignores them.
		if(thisItem != null)
        {
            shopManager.SlotList.Add (this);
		}
		thisCeleParty = NGUITools.AddChild (gameObject, shopManager.celeParti);
		NGUITools.SetActive (thisCeleParty, false);
		thisCeleParty.name = "NewSlotParticleEffect";
		thisCeleParty.transform.position = transform.position;

	}

	void Start()
	{
		// AddShopItem calls made before Start has run never play the particle effect.
		firstLoad = false;
	}

	private void OnClick()
	{
       if(thisItem != null)
        {
            SFXHelper.PlaySFX(SFX.instance.storeSelect, 0.25f);
            shopManager.SetShopSelectedItem(this);
            shopManager.UpdateSlotAppearance(this);
        }
	}

    //Checks if unlocked or not, then determines if the slots are visible
    public void CheckIfPurchased()
    {
        // Neighbours unlocked here also get playedParticle set, so slots opened by items owned at
        // load appear without the effect.
        if (GameState.playerStats.Inventory.Contains(thisItem))
        {
            foreach (ShopSlot slot in surroundingSlotsList)
            {
                if(slot != null)
                {
                    if (slot.unlocked == false)
                    {
                        //This is the newly unlocked node
                        slot.unlocked = true;
                        slot.playedParticle = true;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Unlike CheckIfPurchased, this leaves playedParticle false, so neighbours opened by a new
	/// purchase play the effect on their next AddShopItem.
	/// </summary>
	public void SetNewUnlocks()
	{
		foreach(ShopSlot slot in surroundingSlotsList)
		{
			if (slot != null)
			{
				if(slot.unlocked == false)
				{
					//This is the newly unlocked node
					slot.unlocked = true;
				}
			}
		}
	}

	//Shows item if purchased else shows its greyed version
	public void AddShopItem()
	{
        CheckIfPurchased();
		
		// A locked slot is left exactly as Awake set it.
		if (unlocked)
		{
			//New item. Play particle effect.
			if (!firstLoad)
			{
				if (!playedParticle){
					NGUITools.SetActive (thisCeleParty, true);
					playedParticle = true;
				}
			}

			//Set the item sprite
			iconSprite.spriteName = thisItem.itemUISpritePurchased.spriteName;
			iconSprite.MakePixelPerfect ();
			iconSprite.gameObject.SetActive(true);

			//The first time a node is unlocked fix depth issues
			if (firstUnlock) 
			{
				// Runs once per slot, raising the slot and icon depth by one the first time it is
				// drawn unlocked.
				NGUITools.AdjustDepth (this.gameObject, 1);
				NGUITools.AdjustDepth (iconGameObject, 1);
				firstUnlock = false;
			}
			slotButton.isEnabled = true;

			//If the item's not owned
			if (!GameState.playerStats.Inventory.Contains (thisItem))
			{
				slotButton.defaultColor = new Color32 (16, 16, 16, 255);
				slotButton.hover = slotButton.defaultColor;
				slotButton.pressed = new Color32 (1, 1, 1, 255);

				//No skill points
				if (GameState.playerStats.skillPoints < 1) 
				{
					// With no skill points, an unowned item's icon is dimmed and its button
					// darkened further.
					iconSprite.color = new Color (.4f, .4f, .4f, 1f);
					slotButton.defaultColor = new Color32 (13, 13, 13, 255);
				}
			} 
			else //The item is owned
			{
				slotButton.defaultColor = new Color32 (11, 11, 11, 255);

				//Set grey sprite
				iconSprite.spriteName = thisItem.itemUiSpriteGreyed.spriteName;
				iconSprite.color = new Color (.25f, .25f, .25f, 1f);

				//Set color for purchased node
				SetPurchasedItemSprites ();
			}
		}
	}

	//When you press the buy button
	public void PurchaseItem()
	{
        SFXHelper.PlaySFX(SFX.instance.storeBuy, 0.25f);

        string eventName = "BoughtItem";
        Dictionary<string, object> analyticsEventData = new Dictionary<string, object>();
        analyticsEventData.Add("itemName", thisItem.itemName);
        Analytics.CustomEvent (eventName, analyticsEventData);

        // No check is made here; PurchaseSelectedItem only calls this when skillPoints is above
        // zero.
        GameState.playerStats.skillPoints--;
		SkillPtsLabel.UpdateSkillPtsLabel ();

        GameState.playerStats.AddinventoryItem(thisItem);
        GameState.playerStats.ResetStats();
        GameState.playerStats.SetStats();
		// The UI refresh waits for SaveState to invoke this callback.
		GameState.SaveState(() => {
			shopManager.UpdateSlotAppearance(this);
			// This must run before AddItemsToSlots. Otherwise that pass's CheckIfPurchased would
			// unlock the neighbours first and set playedParticle, and no effect would play.
			SetNewUnlocks();
            shopManager.AddItemsToSlots();
            SetPurchasedItemSprites();
			shopManager.DisableBuyButtonSprite ();
		});
	}

	//Set sprite for node corersponding to it being bought
	void SetPurchasedItemSprites()
	{
		slotButton.defaultColor = new Color32 (4, 7, 8, 255);
		slotButton.hover = new Color32 (38, 57, 57, 255);
		slotButton.pressed = new Color32 (18, 37, 37, 255);
	}
}
