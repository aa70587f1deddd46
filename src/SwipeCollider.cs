/*
 * A pooled barrier swipe that sends every bean it touches to the focus and marks it with
 * cantTouchThis. While active it is registered in the tagged BarrierPool's barrierList. It fades
 * toward clear over barrierLongevity seconds and then crumbles. Crumbling places and shows its
 * dissipation particle, despawns it, plays a sound and deactivates it. The first enable and first
 * disable of a new instance are bookkeeping only, so list registration starts with the pool's
 * first real activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwipeCollider : MonoBehaviour
{
    tk2dSprite thisSprite;
    Color defaultColor;
    public GameObject dissipationParti;
    GameObject thisDissPartiObj;
    Pool barrierPool;
    float barrierTime = 1f;

    bool firstLoad = true;
    bool firstDisable = true;
    private void Awake()
    {
        thisSprite = GetComponent<tk2dSprite>();
        defaultColor = thisSprite.color;
        // One particle object is created per barrier and repositioned on every crumble.
        thisDissPartiObj = Instantiate(dissipationParti, transform.position, Quaternion.identity);
        thisDissPartiObj.name = "This Diss Parti";
        // This needs an object tagged BarrierPool that has a Pool component. Otherwise it throws.
        barrierPool = GameObject.FindGameObjectWithTag("BarrierPool").GetComponent<Pool>();
    }
    void OnEnable()
    {
        if (!firstLoad)
        {
            // A real activation registers the barrier and reads its lifetime now, so later stat
            // changes do not affect a barrier that is already active.
            barrierPool.barrierList.Add(this);
            barrierTime = GameState.playerStats.barrierLongevity;
            SFXHelper.PlaySFX(SFX.instance.barrierStart, .2f);
            thisSprite.color = defaultColor;
            StartCoroutine(ClearSwipe());
        }
        if (firstLoad)
        {
            firstLoad = false;
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // The first disable comes from the self-deactivation in OnEnable, when the barrier was
        // never added to the list, so removal is skipped.
        if (!firstDisable)
        {
            barrierPool.barrierList.Remove(this);
        }

        if (firstDisable)
        {
            firstDisable = false;
        }
    }

    void Update()
    {
        // Each frame moves the colour a fraction deltaTime / barrierTime toward clear. With
        // barrierTime 1 at 60 fps that is about 1.7 percent per frame, so the barrier is still
        // faintly visible when the timer crumbles it.
        thisSprite.color = Color.Lerp(thisSprite.color, Color.clear, Time.deltaTime / barrierTime);
    }

    void SetupParticle()
    {
        thisDissPartiObj.transform.position = transform.position;
        // The particle keeps the barrier's z angle less 90 degrees, and its x scale is stretched
        // to the barrier's y scale to match the swipe length.
        thisDissPartiObj.transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z - 90f);
        thisDissPartiObj.transform.localScale = new Vector3(transform.localScale.y, 1, 1);
        thisDissPartiObj.SetActive(true);
    }

    public void StartClearSwipe()
    {
        // This performs the same crumble sequence as InstantClear.
        SetupParticle();
        PoolManager.Instance.DespawnSwipeCollider();
        SFXHelper.PlaySFX(SFX.instance.barrierCrumble, .1f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Deactivating a GameObject stops its coroutines, so a barrier crumbled early never runs this
    /// timer's clear.
    /// </summary>
    IEnumerator ClearSwipe()
    {
        yield return new WaitForSeconds(barrierTime);
        InstantClear();
    }

    public void InstantClear()
    {
        SetupParticle();
        PoolManager.Instance.DespawnSwipeCollider();
        SFXHelper.PlaySFX(SFX.instance.barrierCrumble, .1f);
        gameObject.SetActive(false);
    }

    public float CalcDistanceFromFocus()
    {
        // Distance is measured in 2D, ignoring z.
        return Vector2.Distance(Focus.focusPos, transform.position);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        //mimic bean explosion kill, send to focus
        if (other.GetComponent<Bean>() != null)
        {
            Bean tBean = other.GetComponent<Bean>();
            {
                if (tBean.sendToFocus == false)
                {
                    tBean.GoToFocus();
                }
                // The flag is only ever set to true here and is never cleared by this class.
                if (tBean.cantTouchThis == false)
                {
                    tBean.cantTouchThis = true;
                }
            }
        }
    }
}
