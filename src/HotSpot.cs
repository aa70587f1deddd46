/*
 * Places and sizes a sprite on a 1280-unit-wide layout, and hides it when the player lacks the
 * HotSpot skill. Width is 1280*0.1 = 128 and x is (640-64)*0.8 = 460.8.
 */
using UnityEngine;

public class HotSpot : MonoBehaviour {

    public UIRoot panel;
    UISprite thisSprite;

    float xPos;
    float width;

    void Awake()
    {
        thisSprite = GetComponent<UISprite>();
    }

    void Start()
    {
        if (!GameState.playerStats.Skills.Contains("HotSpot"))
        {
            gameObject.SetActive(false);
        }

        float screenWidth = 1280f;
        float hotSpotSize = .1f;
        float anchorLocation = .8f;

        width = screenWidth * hotSpotSize;
        xPos = (screenWidth*.5f - width* .5f) * anchorLocation;
        thisSprite.transform.localPosition = new Vector2(xPos, thisSprite.transform.localPosition.y);

        thisSprite.width = (int)width;
    }
}
