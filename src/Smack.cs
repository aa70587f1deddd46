/*
 * A pooled hit-splash sprite of one of three kinds. Each time it is enabled it resets to half size
 * with its original colour and jumps by a random offset. Every frame it grows toward 1.1 and fades
 * its alpha. When alpha reaches 0 it returns itself to the pool that matches its kind and
 * deactivates.
 */
using UnityEngine;

public class Smack : MonoBehaviour
{
    tk2dSprite thisSprite;
    float currentSize;
    Color defaultColor;
    float currentAlpha;
    [HideInInspector]
    public enum TypeOfSmack { focusHit, enemyHit, noDamageHit};
    public TypeOfSmack typeOfSmack;
    private float growSpeed = 20f;
    private float fadeSpeed = 20f;
   
    private void Awake()
    {
        thisSprite = GetComponent<tk2dSprite>();
        defaultColor = thisSprite.color;
        currentAlpha = thisSprite.color.a;
    }

    private void OnEnable()
    {
        // The reset happens on every enable because the pooled object keeps its last scale and
        // colour.
        thisSprite.scale = new Vector2(.5f, .5f);
        currentSize = thisSprite.scale.x;
        thisSprite.color = defaultColor;
        currentAlpha = thisSprite.color.a;
        // The offset on each axis is between -35 and 35 units, added to wherever the object
        // currently sits.
        float y = Random.Range(0f, 70f) - 35f;
        float x = Random.Range(0f, 70f) - 35f;
        transform.position = new Vector3(transform.position.x + x, transform.position.y + y, 0f);
    }
    // Update is called once per frame
    void Update()
    {
        if (currentSize < 1.1f)
        {
            // The target is always 0.1 above the current size, so each frame adds 0.1 × min(1, 20
            // × deltaTime). At 60 fps that is about 0.033 per frame until the size reaches 1.1.
            float goalSize = currentSize + .1f;
            if (currentSize < goalSize)
            {
                currentSize = Mathf.Lerp(currentSize, goalSize, growSpeed*Time.deltaTime);
                thisSprite.scale = new Vector3(currentSize, currentSize, 0f);
            }
           
        }
        
        // The fade works the same way as the growth, without a floor. Alpha keeps dropping by up
        // to 0.1 per frame until it reaches 0 or below, which ends the splash.
        float goalAlpha = currentAlpha - .1f;
        if (currentAlpha > goalAlpha)
        {
            currentAlpha = Mathf.Lerp(currentAlpha, goalAlpha, fadeSpeed * Time.deltaTime);
            thisSprite.color = new Color(thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, currentAlpha);
        }
        
        if (thisSprite.color.a <= 0f)
        {
            // The kind chooses which pool counter is decremented before the object deactivates.
            switch (typeOfSmack)
            {
                case TypeOfSmack.enemyHit:
                    PoolManager.Instance.DespawnSmack();
                    break;
                case TypeOfSmack.focusHit:
                    PoolManager.Instance.DespawnFocusHit();
                    break;
                case TypeOfSmack.noDamageHit:
                    PoolManager.Instance.DespawnImmuneSmack();
                    break;
                default:
                    break;
            }
            gameObject.SetActive(false);
        }
    }
}
