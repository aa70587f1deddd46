/*
 * A harvester that roams the screen collecting beans. For 2 seconds after Start it wanders to
 * random points. After that it claims a random bean from ArsenalSpawner.Beans by setting that
 * bean's harvesterTarget, and every second it refreshes its goal to the claimed bean's position.
 * It picks a new goal when the claim is lost or when it arrives within its collider radius. It
 * always moves forward along its local up axis while turning toward the goal, and any bean it
 * touches is sent to the focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Harvester : MonoBehaviour
{
    CircleCollider2D thisCollider;

    Vector2 goalPos;
    float speed;
    float rotationSpeed;
    Coroutine loopProtectCo;
    Bean claimedBean;
    bool timeToGetBeans = false;

    private void Awake()
    {
        speed = GameState.playerStats.harvesterSpeed;
        thisCollider = GetComponent<CircleCollider2D>();
        // Turning rate scales with speed. For example, speed 150 gives a Slerp factor of 2 per
        // second.
        rotationSpeed = speed / 75f;
    }

    // Start is called before the first frame update
    void Start()
    {
        goalPos = GetRandomDestination();
        StartCoroutine(DelayStart());
    }

    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(2f);
        timeToGetBeans = true;
        StartCoroutine(NewDestinationTimer());
    }

    //Keep following the claimed bean, otherwise pick a new destination
    IEnumerator NewDestinationTimer()
    {
        float newDirectionFrequency = 1f;
        // The loop re-checks once per second. A bean whose harvesterTarget has been cleared counts
        // as a lost claim.
        while (gameObject.activeSelf)
        {
            yield return new WaitForSeconds(newDirectionFrequency);
            if (claimedBean != null)
            {
                if (claimedBean.harvesterTarget != null)
                {
                    goalPos = claimedBean.transform.position;
                }
                else
                {
                    GetNewDirection();
                }
            }
            else
            {
                GetNewDirection();
            }
        }
    }

    public void GetNewDirection()
    {
        if (timeToGetBeans)
        {
            // The previous claim is released first so that bean can be claimed by another
            // harvester.
            if (claimedBean != null)
            {
                claimedBean.harvesterTarget = null;
                claimedBean = null;
            }
            if (ArsenalSpawner.Beans.Count >= 1)
            {
                GetNewBeanDestination();
            }
            else
            {
                goalPos = GetRandomDestination();
            }
        }
        else //get random pos if beans aren't here to be picked yet
        {
            goalPos = GetRandomDestination();
        }

    }
    private Vector2 GetRandomDestination()
    {
        // Each axis is kept at least one collider radius inside the range 0 to the screen size
        // measured by Focus.
        return new Vector2(Random.Range(thisCollider.radius, Focus.screenWidth - thisCollider.radius), Random.Range(thisCollider.radius, Focus.screenHeight - thisCollider.radius));
    }

    private Vector2 GetRandomBeanPosition()
    {
        Vector2 positionToGetTo = Focus.focusPos;
        // The int overload excludes Count, so the index is always valid for a non-empty list.
        int whichBean = Random.Range(0, ArsenalSpawner.Beans.Count);
        if (ArsenalSpawner.Beans[whichBean] != null)
        {
            Transform bean = ArsenalSpawner.Beans[whichBean].transform;

            goalPos = bean.position;
            positionToGetTo = ArsenalSpawner.Beans[whichBean].transform.position;
            claimedBean = ArsenalSpawner.Beans[whichBean];
            // Setting harvesterTarget is how the claim is recorded on the bean. The refresh loop
            // watches this field to detect that the claim was lost.
            claimedBean.harvesterTarget = this;
        }
        else
        {
            positionToGetTo = GetRandomDestination();
        }
        // A null list entry leaves no claim, so the harvester falls back to a random point.
        if (claimedBean == null)
        {
            positionToGetTo = GetRandomDestination();
        }
        return positionToGetTo;
    }

    public void GetNewBeanDestination()
    {
        // When the list is empty this only logs, and goalPos keeps its old value.
        if (ArsenalSpawner.Beans.Count > 0 && ArsenalSpawner.Beans != null)
        {
            goalPos = GetRandomBeanPosition();
        }
        else
        {
            Debug.LogError("All cells are null");
        }
    }

    void Update()
    {
        //Move
        if (GameState.isPaused)
            return;
        // Arrival means being within one collider radius of the goal. Until then the harvester
        // keeps thrusting forward, so its path curves toward the goal as it turns.
        if (Vector3.Distance(goalPos, this.transform.position) >= thisCollider.radius)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
            // Atan2 measures from the +x axis. Subtracting 90 degrees points the local up axis,
            // the direction of travel, at the goal.
            float angle = Mathf.Atan2(goalPos.y - transform.position.y, goalPos.x - transform.position.x) * Mathf.Rad2Deg - 90f;
            Quaternion desiredRotation = Quaternion.Euler(0, 0, angle);
            this.transform.rotation = Quaternion.Slerp(transform.rotation, desiredRotation, Time.deltaTime * rotationSpeed);
        }
        else
        {
            GetNewDirection();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //get target
        if (other.GetComponent<Bean>() != null)
        {
            Bean tBean = other.GetComponent<Bean>();
            // Touching a bean other than the claimed one keeps the current claim. The touched bean
            // is still collected below.
            if (claimedBean != null)
            {
                if (tBean == claimedBean)
                {
                    claimedBean.harvesterTarget = null;
                    GetNewDirection();
                }
            }
            else
            {
                GetNewDirection();
            }
            
            if (GameState.playerStats.Skills.Contains("HarvesterCells"))
            {
                // Adds 1 plus a quarter of the value, truncated. For example, value 10 gains
                // (int)3.5 = 3 and becomes 13.
                tBean.value += (int)(1f + (tBean.value * .25f));
            }
            if (tBean.sendToFocus == false)
            {
                tBean.GoToFocus();
            }
        }
    }
}
