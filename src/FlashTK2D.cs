/*
 * Makes a tk2d sprite alternate between two colours every thisFlashRate seconds while the flashing
 * flag is set. It can flash indefinitely through StartFlashing or for a fixed time through
 * FlashOnTimer. Disabling the component or calling StopFlashing stops every coroutine and restores
 * the colour the sprite had in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FlashTK2D : MonoBehaviour
{
    tk2dSprite thisSprite;

    public bool flashing;

    public float thisFlashRate = 0.1f;

    public Color32 flashColor1 = new Color32(255, 84, 250, 255);

    public Color32 flashColor2 = new Color32(252, 255, 41, 255);

    Color defaultColor;

    void Awake()
    {
        thisSprite = GetComponent<tk2dSprite>();
        // The colour captured here is what every stop path restores, so it has to be the sprite's
        // resting colour at Awake time.
        defaultColor = thisSprite.color;
    }

    void OnEnable()
    {
        if (flashing)
        {
            // StopFlashing never clears the flag, so a sprite that was flashing when it was
            // disabled resumes flashing when it is enabled again.
            StartCoroutine(FlashColors(thisFlashRate));
        }
    }

    void OnDisable()
    {
        StopFlashing();
    }

    public void StartFlashing()
    {
        flashing = true;
        StartCoroutine(FlashColors(thisFlashRate));
    }

    /// <summary>
    /// Two coroutines run together. The timer clears the flag after the given seconds, and the
    /// flash loop ends after its current two-colour cycle and then restores the default colour.
    /// </summary>
    public void FlashOnTimer(float seconds)
    {
        flashing = true;
        StartCoroutine(FlashColorsOnTimer());
        StartCoroutine(FlashColorsTimer(seconds));
    }

    IEnumerator FlashColorsTimer(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        flashing = false;
    }

    public IEnumerator FlashColorsOnTimer()
    {
        while (flashing)
        {
            thisSprite.color = flashColor1;
            yield return new WaitForSeconds(thisFlashRate);
            thisSprite.color = flashColor2;
            yield return new WaitForSeconds(thisFlashRate);
        }
        thisSprite.color = defaultColor;
    }

    public IEnumerator FlashColors(float flashRate)
    {

        // Each pass shows both colours. With thisFlashRate 0.1, one full cycle takes 0.2 seconds.
        while (flashing)
        {
            thisSprite.color = flashColor1;
            yield return new WaitForSeconds(thisFlashRate);
            thisSprite.color = flashColor2;
            yield return new WaitForSeconds(thisFlashRate);
        }

    }

    public void StopFlashing()
    {
        // This stops every coroutine on this component, including a pending FlashOnTimer timer.
        StopAllCoroutines();
        thisSprite.color = defaultColor;
    }
}
