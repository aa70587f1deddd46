/*
 * Drives the skill shop screen. Slots register themselves in SlotList during their Awake, and a
 * 0.1 second delay started in Start triggers the first AddItemsToSlots refresh. Clicking a slot
 * calls SetShopSelectedItem and then UpdateSlotAppearance, storing the slot in a static field that
 * the static PurchaseSelectedItem reads, so the buy button needs no instance reference. Update
 * adds debug keys for resetting, printing and saving the inventory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Analytics;

public class ShopManager : MonoBehaviour
{
    public List<ShopSlot> SlotList = new List<ShopSlot>();

	public GameObject purchaseItemHighlight;

	public UIButton buyBtn;
	public UISprite buyBtnMoneyIcon;

	public UILabel itemDesc;

	private string defaultText;

	public UISprite selectedItemSprite;
	private UISprite defaultSelectedSprite;

	public GameObject celeParti;

	public ShopSlot[] itemSlotsArray;
	public InventoryItem[] shopItemsArray;

    /// <summary>
    /// Static so the static PurchaseSelectedItem can reach it; starts null and is set only by
    /// SetShopSelectedItem.
    /// </summary>
    private static ShopSlot selectedShopSlot;

	public UILabel explanation;

	public GameObject toMap;

	public Color bright;
		public Color faded;


	private WaitForSeconds initiatlizationDelay;


	private void Start()
	{
		buyBtn.gameObject.SetActive (false);
		selectedItemSprite.gameObject.SetActive (false);
		defaultText = itemDesc.text;
		defaultSelectedSprite = selectedItemSprite;
		explanation.text = string.Empty;

        // By the time the delay ends, every slot present at load has run Start and cleared its
        // firstLoad flag.
        initiatlizationDelay = new WaitForSeconds(.1f);
        StartCoroutine(FinishInitialization());
	}

    private static System.Action iv;

    private IEnumerator FinishInitialization()
    {
        yield return initiatlizationDelay;
        AddItemsToSlots();
    }

    /// <summary>
    /// Every slot first unlocks the neighbours of its owned item, and only then does each one draw
    /// itself. This way a slot early in the list already sees unlocks caused by slots later in it.
    /// </summary>
    public void AddItemsToSlots()
    {
        foreach(ShopSlot slot in SlotList)
        {
            slot.CheckIfPurchased();
        }

        foreach (ShopSlot slot in SlotList)
        {
            slot.AddShopItem();
        }
    }

    public void UpdateSlotAppearance(ShopSlot slot)
    {
		// Three cases: not owned with no skill points, not owned with points, or already owned;
		// only the second leaves the buy button shown.
		if(!GameState.playerStats.Inventory.Contains(slot.thisItem))
		{
			// not enough skill pts display of item is different and explanation is "you don't have enough skill points"
			if (GameState.playerStats.skillPoints < 1)
			{
				DisableBuyButtonSprite();
				itemDesc.text = slot.thisItem.itemDescription;
				explanation.text = "You don't have any skill points";
			}
			else
			{
			//Turns on glowing buy button
				if (!buyBtn.gameObject.activeSelf)
				{
				buyBtn.gameObject.SetActive (true);
				}

				itemDesc.text = slot.thisItem.itemDescription;
				explanation.text = string.Empty;
			}
		}
		else
		{
			//set the text
			itemDesc.text = slot.thisItem.itemDescription;
			explanation.text = "You already know\nthis skill";

			DisableBuyButtonSprite ();
		}
		
		//set the item image
		selectedItemSprite.spriteName = slot.thisItem.itemUISpritePurchased.spriteName;
		// The preview takes the slot icon's size before being made pixel perfect.
		int width = slot.iconSprite.width;
		int height = slot.iconSprite.height;
		selectedItemSprite.width = width;
		selectedItemSprite.height = height;
		selectedItemSprite.MakePixelPerfect();
    }

    public void SetShopSelectedItem(ShopSlot slot)
	{
		//Once you click on a spot it will remain as selected 
		selectedShopSlot = slot;
		purchaseItemHighlight.transform.position = slot.transform.position;
		if (!purchaseItemHighlight.activeSelf)
		{
			purchaseItemHighlight.gameObject.SetActive (true);
		}
		//Turn on Item preview and Turn on buy button
		if (!selectedItemSprite.gameObject.activeSelf)
		{
			selectedItemSprite.gameObject.SetActive (true);
		}

		if (!buyBtn.gameObject.activeSelf)
		{
			buyBtn.gameObject.SetActive (true);
		}
	}

    public void ClearSelectedItem()
    {
        Debug.Log("Clear Selected Item got called - this isn't even in use right now");
        buyBtn.isEnabled = false;
        buyBtn.SetState(UIButtonColor.State.Disabled, false);
        itemDesc.text = defaultText;
		selectedItemSprite = defaultSelectedSprite;
    }

    /// <summary>
    /// Returns early with an error if the item is owned. It buys only while skillPoints is above
    /// zero and otherwise does nothing.
    /// </summary>
    public static void PurchaseSelectedItem()
    {
        if (selectedShopSlot != null)
        {
			if(GameState.playerStats.Inventory.Contains(selectedShopSlot.thisItem))
			{
				Debug.LogError("Shouldn't be able to click this button, you bought the item already");
				return;
			}
			// Check if player has enough skill points to purchase
			if (GameState.playerStats.skillPoints > 0)
			 {
				selectedShopSlot.PurchaseItem();
			 }

        }
    }

	/// <summary>
	/// Shows toMap only while a slot is selected, skill points remain and "Level1-Boss" is not in
	/// LevelsBeaten.
	/// </summary>
	public void TurnOnTut()
	{
		if (selectedShopSlot != null)
		{
			if (GameState.playerStats.skillPoints > 0)
			{
				if(!GameState.playerStats.LevelsBeaten.Contains("Level1-Boss") && !toMap.activeSelf)
				{
					toMap.SetActive (true);
				}

			}
		}
	}

	public void DisableBuyButtonSprite()
	{
		if (buyBtn.gameObject.activeSelf) 
		{
			buyBtn.gameObject.SetActive (false);
		}
	}

    // Debug messages for saving and reseting inventory.
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.R) && GameState.playerStats.debugModeOn)
		{
			Debug.Log ("Clearing Inventory");
			GameState.playerStats.ResetInventory ();
		}
		if (Input.GetKeyDown (KeyCode.I) && GameState.playerStats.debugModeOn)
		{
			Debug.Log ("'I' shows inventory in console");
			GameState.playerStats.DisplayInventory ();
			if (GameState.SaveAvailable) {
				Debug.Log ("Save Data Exists");
			} else {
				Debug.LogError ("Save file doesn't exist");
			}
		}
		if (Input.GetKeyDown (KeyCode.S) && GameState.playerStats.debugModeOn)
		{
			GameState.SaveState(() => {Debug.Log("Save Complete!"); return;});
		}
	}
}
