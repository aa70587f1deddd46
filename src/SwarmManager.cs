/*
 * Runs a group of swarmer children that move together as a single body and return themselves to
 * the pool once every child has died. Awake builds all swarmMax children up front. The first Start
 * marks loading done and hides the object. Each later OnEnable picks a goal point and releases the
 * children one by one. FixedUpdate keeps pushing the rigidbody toward the goal and picks a new one
 * when it gets close. Children report their deaths through ChildDeath, and the win event switches
 * the whole swarm off.
 */
using UnityEngine;
using System.Collections;

public class SwarmManager : MonoBehaviour {

    public GameObject swarmPrefab;

    public Swarmer[] swarmArray;
    /// <summary>
    /// Read only in Awake, so changing it afterwards does not resize swarmArray.
    /// </summary>
    public int swarmMax = 10;
    public float speed = 100f;

    public enum Version
    {
        one,
        two,
        three,
        four
    }
    public Version version;

    private bool firstLoad = true;
    private int childNumber;
    private Vector2 goalPosition;
    private Transform thisTransform;
    private Rigidbody2D rigi;
	
	private void Awake()
    {
        thisTransform = transform;
        rigi = GetComponent<Rigidbody2D>();

        // Every child is created once here, parented to this object and placed at its position.
        // Later spawns reuse these same children.
        swarmArray = new Swarmer[swarmMax];

        for (int i = 0; i < swarmMax; i++)
        {
            GameObject swarmObject = Instantiate(swarmPrefab);
            swarmObject.transform.parent = gameObject.transform;
            swarmObject.transform.position = transform.position;
            swarmObject.name = "Swarmer" + i;

            swarmArray[i] = swarmObject.GetComponent<Swarmer>();
        }
    }

    private void OnEnable()
    {
        UIManager.OnWin += EventDead;

        // The first OnEnable runs before Start, so firstLoad stops the initial activation from
        // releasing swarmers.
        if(!firstLoad)
        {
            GetRandomGoalPosition();
            StartCoroutine(SpawnSlowly());
        }
    }

    private void OnDisable()
    {
        UIManager.OnWin -= EventDead;
    }

    void EventDead()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Releases one child every 0.1 seconds, moving it to the manager's current position and
    /// refilling its hp. childNumber counts each release so ChildDeath knows when none remain.
    /// </summary>
    IEnumerator SpawnSlowly()
    {
        foreach (var swarmie in swarmArray)
        {
            yield return new WaitForSeconds(0.1f);
            swarmie.transform.position = gameObject.transform.position;
            swarmie.hp = swarmie.maxHp;

            childNumber++;

            swarmie.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        firstLoad = false;
        gameObject.SetActive(false);
    }

    private Vector2 GetRandomGoalPosition()
    {
        // Random.Range with ints gives a pixel from 0 to width-1 and 0 to height-1, which is then
        // converted to world space.
        goalPosition = new Vector2(Random.Range(0, Screen.width), Random.Range(0, Screen.height));

        goalPosition = Camera.main.ScreenToWorldPoint(goalPosition);

        // Rerolls by recursion until the goal lies more than 10 units from the focus.
        if (Vector3.Distance(Focus.focusPos, goalPosition) <= 10f)
        {
            GetRandomGoalPosition();
        }
        return goalPosition;
    }

    void GetInPosition()
    {
        // The rigidbody is steered at a constant speed while the goal is at least 100 units away.
        // Inside that radius it keeps its last velocity and a new goal is picked.
        if (Vector3.Distance(goalPosition, thisTransform.position) >= 100f)
        {
            Vector2 veloc = (goalPosition - (Vector2)thisTransform.position).normalized;
            rigi.velocity = veloc * speed;
        }

        else
        {
            GetRandomGoalPosition();
        }
    }

    private void FixedUpdate()
    {
        GetInPosition();
    }

    public void ChildDeath()
    {
        childNumber--;

        // When the last live child dies, the health bars of children still active are hidden
        // first, then the swarm returns to its versioned pool. Version four has no pool call and
        // is only deactivated.
        if(childNumber <= 0)
        {
            foreach (var item in swarmArray)
            {
                if(item.gameObject.activeSelf && item.hpBar != null)
                {
                    item.hpBar.DeactivateHealthBar();
                }
            }

            switch (version)
            {
                case Version.one:
                    PoolManager.Instance.DespawnSwarm();
                    break;
                case Version.two:
                    PoolManager.Instance.DespawnSwarm2();
                    break;
                case Version.three:
                    PoolManager.Instance.DespawnSwarm3();
                    break;
                default:
                    break;
            }
            gameObject.SetActive(false);
        }
    }
}
