/*
 * Briefly flashes the attached sprite between flashColor and notEnoughFuelColor. StarFlashColors
 * restarts a toggle loop and a half-second timer; the timer leaves the sprite in
 * notEnoughFuelColor and stops both coroutines, so the default 0.07 s rate gives about seven color
 * changes.
 */
using UnityEngine;
using System.Collections;

public class FlashFuelOverlay : MonoBehaviour
{

    public Color notEnoughFuelColor;
    UISprite thisSprite;
    public Color flashColor = Color.magenta;
    public float thisFlashRate = .07f;

    void Awake()
    {
        if (GetComponent<UISprite>() != null)
            thisSprite = GetComponent<UISprite>();
    }

    public void StarFlashColors()
    {
        StopAllCoroutines();

        StartCoroutine(FlashColors());
        StartCoroutine(Timer());
    }

    IEnumerator FlashColors()
    {

        while (gameObject.activeSelf)
        {
            thisSprite.color = flashColor;
            yield return new WaitForSeconds(thisFlashRate);
            thisSprite.color = notEnoughFuelColor;
            yield return new WaitForSeconds(thisFlashRate);
        }
    }

    IEnumerator Timer()
    {

        yield return new WaitForSeconds(.5f);
        thisSprite.color = notEnoughFuelColor;
        StopAllCoroutines();
    }
}
