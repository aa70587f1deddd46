/*
 * Highlights navigation buttons. The current page's button uses its hover sprite as its normal
 * sprite and stays at full alpha, while the others sit at half alpha except while hovered. The
 * normal sprite saved in Awake is restored on every enable and disable, so the swap never outlasts
 * one activation.
 */
using UnityEngine;
using System.Collections;

public class NavButtonUI : MonoBehaviour 
{
	public bool thisPageBtnSelected;
	UIButton uiBtn;
	UILabel btnLabel;
	UISprite iconSprite;
	string normalSpriteStorage;

	void Awake()
	{
		uiBtn = GetComponent<UIButton>();
		normalSpriteStorage = uiBtn.normalSprite;
		btnLabel = GetComponentInChildren<UILabel>();
		iconSprite = transform.Find("Sprite").GetComponent<UISprite>();
	}

	void OnEnable()
	{
		uiBtn.normalSprite = normalSpriteStorage;
		if (thisPageBtnSelected)
			StartCoroutine(DelayAnchorBug());
	}

	/// <summary>
	/// The swap happens after a 0.01 s wait rather than at once.
	/// </summary>
	IEnumerator DelayAnchorBug()
	{
		yield return new WaitForSeconds(.01f);
        uiBtn.normalSprite = uiBtn.hoverSprite;
	}

    void Start()
	{
		if (thisPageBtnSelected)
		{
			StartCoroutine(DelayAnchorBug());
			btnLabel.alpha = 1;
			iconSprite.alpha = 1;
		}
		else
		{
			uiBtn.normalSprite = normalSpriteStorage;
			btnLabel.alpha = 0.5f;
			iconSprite.alpha = 0.5f;
		}
	}

    void OnHover(bool isOver)
    {
		if (isOver)
        {
			btnLabel.alpha = 1;
			iconSprite.alpha = 1;
        }
        else if (!thisPageBtnSelected)
        {
			btnLabel.alpha = 0.5f;
			iconSprite.alpha = 0.5f;
        }
    }

	void OnDisable()
	{
		uiBtn.normalSprite = normalSpriteStorage;
	}
}
