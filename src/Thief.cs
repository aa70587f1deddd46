/*
 * Thief enemy that wanders the visible area, grabs uncaptured beans it touches, and later leaves
 * the screen carrying them. Each enable after the first load clears its bean list, picks a random
 * point on screen and starts the leave timer. FixedUpdate drives the rigidbody toward the current
 * goal and picks a new goal once it comes within the collider radius. When it touches an
 * Unspawner, its beans are despawned and it dies silently.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Thief : Enemy {

    private Vector2 goalPos;
    private Camera cam;

    private CircleCollider2D thisCollider;
    private FlashTK2D flash;
    private Rigidbody2D rigi;

    private List<Bean> beanList = new List<Bean>();

    public override void Awake()
    {
        base.Awake();
        cam = Camera.main;
        thisCollider = GetComponent<CircleCollider2D>();
        flash = GetComponent<FlashTK2D>();
        rigi = GetComponent<Rigidbody2D>();
    }

    public override void OnEnable()
    {
        base.OnEnable();


        // Skips the first-load enable unless the object starts active, so a pooled thief starts
        // wandering only when it is actually spawned.
        if (!firstLoad || startsActive)
        {
            beanList.Clear();
            RandomizeDestination();
            StartCoroutine(RunAwayTimer());
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        flash.StopFlashing();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();

        if (Vector3.Distance(goalPos, thisTransform.position) >= thisCollider.radius)
        {
            Vector2 veloc = (goalPos - (Vector2)thisTransform.position).normalized;
            rigi.velocity = veloc * speed;
        }

        else
        {
            RandomizeDestination();
        }
    }

    /// <summary>
    /// Integer Random.Range(1, 3) returns 1 or 2, which gives -1 or 1 with equal chance.
    /// </summary>
    int RandomSign()
    {
        int randomSign = Random.Range(1, 3);
        if(randomSign == 1)
        {
            randomSign = -1;
        }
        else
        {
            randomSign = 1;
        }
        return randomSign;
    }

    IEnumerator RunAwayTimer()
    {
        // After 17 seconds it flashes, but only if it holds at least one bean. Three seconds later
        // its goal is moved 10000 units along each axis in a random diagonal, so it heads off
        // screen and no longer comes close enough to pick a new goal.
        yield return new WaitForSeconds(17f);
        if(beanList.Count >= 1)
        {
            flash.StartFlashing();
        }

        yield return new WaitForSeconds(3f);
        goalPos = new Vector2(goalPos.x + 10000*RandomSign(), goalPos.y + 10000*RandomSign());
    }

    private void RandomizeDestination()
    {
        // The goal is kept one collider radius inside the left and bottom world edges and one
        // radius inside the right and top edges of the camera view.
        goalPos = new Vector2(Random.Range(thisCollider.radius, cam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x - thisCollider.radius), Random.Range(thisCollider.radius, cam.ViewportToWorldPoint(new Vector3(0f, 1f, 0f)).y - thisCollider.radius));
    }

    public override void Dead(bool silent)
    {
        flash.flashing = false;
        PoolManager.Instance.DespawnThief();
        base.Dead(silent);
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        if (other.GetComponent<Bean>() != null && other.GetComponent<Bean>().captured == false)
        {
            Bean bean = other.GetComponent<Bean>();
            // The bean is flagged captured before it is stored, so another thief touching it later
            // skips it.
            bean.captured = true;

            beanList.Add(bean);
            bean.GetCaptured(thisTransform);
        }

        if (other.GetComponent<Unspawner>() != null)
        {
            foreach (var item in beanList)
            {
                item.DespawnBean();
            }
            Dead(true);
        }
    }
}
