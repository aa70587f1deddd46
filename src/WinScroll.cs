/*
 * Waits 4 seconds, starts the alpha tween, scrolls this object upward until its local y reaches
 * stopY, then reverses the tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinScroll : MonoBehaviour {

    Transform thisTrans;
    public float speed;
    public TweenAlpha ta;

    public int stopY = 1836;
    private void Awake()
    {
        thisTrans = transform;
    }

    void Start ()
    {
        StartCoroutine(Scroll());
    }

    IEnumerator Scroll ()
    {
        yield return new WaitForSeconds(4f);

        ta.PlayForward();

        while(thisTrans.localPosition.y < stopY)
        {
            // Moves by speed world units each frame, not scaled by time, so the rate follows the
            // frame rate; with a speed of 0 or less y never reaches stopY and the tween never
            // reverses.
            thisTrans.position = new Vector2(thisTrans.position.x, thisTrans.position.y + speed);
            yield return null;
        }

        ta.PlayReverse();
    }



}
