/*
 * Alternates a UISprite between two colors until stopped, or for a set time. Both StartFlashColors
 * overloads stop any running flash, store the sprite's current color for restoring, and start
 * coroutines only if this object is active. StopFlashing clears the flag, stops every coroutine
 * and puts that stored color back.
 */
using UnityEngine;
using System.Collections;

public class FlasherUI : MonoBehaviour {

    public bool flashing;
    Color defaultColor;
    public Color flashColor1 = Color.red;
    public Color flashColor2 = Color.green;
    float thisFlashRate;
    float thisFlashTime;
    UISprite thisSprite;

    void Awake()
    {
        if (GetComponent<UISprite>() != null)
            thisSprite = GetComponent<UISprite>();
	}

    public void StartFlashColors(float flashRate, UISprite sprite)
    {
        StopAllCoroutines();

        // Stopping first restores the previous default color, so the color captured below is not a
        // flash color.
        if (flashing)
            StopFlashing();

        if (sprite.GetComponent<UISprite>() != null)
        {
            thisSprite = sprite;
            defaultColor = thisSprite.color;
        }
        else
        {
            Debug.Log("No UI sprite on this object to flash with");
        }

        thisSprite.color = defaultColor;

        thisFlashRate = flashRate;
        flashing = true;

        if (gameObject.activeSelf)
        {
            StartCoroutine(FlashColors(flashRate));
        }
    }

    public void StartFlashColors(float flashTime, float flashRate, UISprite sprite)
    {
        StopAllCoroutines();

        if (flashing)
            StopFlashing();

        if (sprite.GetComponent<UISprite>() != null)
        {
            thisSprite = sprite;
            defaultColor = thisSprite.color;
        }
        else
        {
            Debug.Log("No UI sprite on this object to flash with");
        }

        thisSprite.color = defaultColor;

        thisFlashTime = flashTime;
        thisFlashRate = flashRate;
        flashing = true;

        if (gameObject.activeSelf)
        {
            StartCoroutine(ControlFlashTime(flashTime, flashRate));
        }
    }

    public void StopFlashing()
    {
        if (flashing == true)
            flashing = false;

        StopAllCoroutines();

        if (thisSprite != null)
        {
            thisSprite.color = defaultColor;
        }
    }

	public IEnumerator ControlFlashTime(float flashTime, float flashRate)
	{
        thisFlashTime = flashTime;

        StartCoroutine(FlashColors(flashRate));
		// StopFlashing's StopAllCoroutines ends both the FlashColors loop and this coroutine.
		yield return new WaitForSeconds(thisFlashTime);
		StopFlashing();
	}

    public IEnumerator FlashColors(float flashRate)
    {
        if (flashing == false)
            flashing = true;
        
        while (flashing)
        {
            thisSprite.color = flashColor1;
            // The wait uses the thisFlashRate field, which both overloads set before this
            // coroutine starts.
            yield return new WaitForSeconds(thisFlashRate);
            thisSprite.color = flashColor2;
            yield return new WaitForSeconds(thisFlashRate);
        }
    }
}
