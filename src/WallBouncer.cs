/*
 * Moving obstacle that travels in a straight line and reflects off walls, speeding up on each
 * bounce for versions one and two. Awake caches the bounds of the sprite on the trigger child, and
 * these bounds set both the screen inset and the corner checks. The first Start hides the object.
 * Each later OnEnable re-enables the trigger, resets the speed and can move the object to a random
 * spot far from the focus. FixedUpdate sets the velocity from the current direction each physics
 * step, and wall collisions flip one axis of that direction.
 */
using UnityEngine;

public class WallBouncer : MonoBehaviour {

    public float speed = 10f;
    public GameObject thisTrigger;
    public bool spawnInRandomPosition;

    private Rigidbody2D rigi;
    private Vector2 direction;
    private float defaultSpeed;

    private tk2dSprite thisSprite;
    private Transform thisTransform;
    private float boundsMinX;
    private float boundsMinY;
    private float boundsMaxX;
    private float boundsMaxY;

    public enum Version
    {
        one,
        two,
        three,
        four
    }
    public Version version;

    private bool firstLoad = true;

    /// <summary>
    /// The same distance serves as the gap from the current position and from the focus for the
    /// center and each sprite corner.
    /// </summary>
    private int minSpawnDistanceFromFocus = 500;




    private void Awake()
    {
        thisTransform = transform;
        rigi = GetComponent<Rigidbody2D>();
        defaultSpeed = speed;

        thisSprite = thisTrigger.GetComponent<tk2dSprite>();

        boundsMinX = thisSprite.GetBounds().min.x;
        boundsMaxX = thisSprite.GetBounds().max.x;
        boundsMinY = thisSprite.GetBounds().min.y;
        boundsMaxY = thisSprite.GetBounds().max.y;
    }

    private void OnEnable()
    {
        if (!firstLoad)
        {
            thisTrigger.SetActive(true);
            speed = defaultSpeed;

            if(spawnInRandomPosition)
            {
                thisTransform.position = GetRandomAttackPosition(0, 0);
            }
            
        }

        // Both components are drawn independently from -1 to 1 and not normalized. The starting
        // direction is therefore random, and its length, which scales the velocity, varies with
        // it.
        direction = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
    }

    private void Start()
    {
        if (firstLoad)
        {
            gameObject.SetActive(false);
            firstLoad = false;
        }
    }

    public Vector2 GetRandomAttackPosition(float extraX, float extraY)
    {

        Vector2 randomPosition = RollRandomPosition(extraX, extraY);



        // Rerolls until the point and all four corner offsets are more than 500 units from the
        // focus, and the point is also more than 500 units from the current position. There is no
        // cap on the number of tries.
        while (Vector3.Distance(thisTransform.position, randomPosition) <= minSpawnDistanceFromFocus
               || Vector3.Distance(Focus.focusPos, randomPosition) <= minSpawnDistanceFromFocus
               || Vector3.Distance(Focus.focusPos, randomPosition + new Vector2(boundsMinX, boundsMaxY)) <= minSpawnDistanceFromFocus
               || Vector3.Distance(Focus.focusPos, randomPosition + new Vector2(boundsMaxX, boundsMaxY)) <= minSpawnDistanceFromFocus
               || Vector3.Distance(Focus.focusPos, randomPosition + new Vector2(boundsMinX, boundsMinY)) <= minSpawnDistanceFromFocus
               || Vector3.Distance(Focus.focusPos, randomPosition + new Vector2(boundsMaxX, boundsMinY)) <= minSpawnDistanceFromFocus
            )
        {
            randomPosition = RollRandomPosition(extraX, extraY);
        }

        return randomPosition;


    }

    Vector2 RollRandomPosition(float extraX, float extraY)
    {
        float boundsMaxX = thisSprite.GetBounds().max.x + extraX;
        float boundsMaxY = thisSprite.GetBounds().max.y + extraY;

        // The x range runs from the sprite's max bound plus extraX to screenWidth minus that
        // amount. The y range works the same way with the screen height.
        Vector2 randomPosition = new Vector2(Random.Range(boundsMaxX, Focus.screenWidth - boundsMaxX), Random.Range(boundsMaxY, Focus.screenHeight - boundsMaxY));
        return randomPosition;
    }

    private void FixedUpdate()
    {
        rigi.velocity = (direction * speed * Time.deltaTime);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.GetComponent<WallCode>() != null)
        {
            SFXHelper.PlaySFX(SFX.instance.bouncerBounce, 0.1f);
            switch (version)
            {
                case Version.one:
                    // The check comes before the add, so speed can end at up to 60100.
                    if (speed <= 60000f)
                    {
                        speed += 100;
                    }
                    break;
                case Version.two:
                    if (speed <= 60000f)
                    {
                        speed += 100;
                    }
                    break;
                default:
                    break;
            }

            // A side wall reverses the horizontal component. Any other wall reverses the vertical
            // one.
            if (other.gameObject.GetComponent<WallCode>().sideWall)
            {
                direction = new Vector2((direction.x * -1f), direction.y);
            }

            else
            {
                direction = new Vector2(direction.x, (direction.y * -1f));
            }
        }
    }
}
