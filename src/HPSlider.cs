/*
 * An NGUI slider that hovers above its assigned enemy, shows that enemy's hp fraction and switches
 * itself off five seconds after its last update. Setup links the enemy back to this bar, and each
 * adjustment restarts the timer. Deactivation clears both links and hands the bar back to the
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class HPSlider : MonoBehaviour
{

    [HideInInspector]
    public Enemy assignedEnemy;

    private UISlider healthSlider;
    private GameObject healthBarTempPositionObject;
    private Transform tempHpTransform;
    private GameObject tempHpGo;
    private float yOffset;
    private Coroutine healthBarTimerCo;
    private bool firstLoad = true;


    private void Awake()
    {
        healthSlider = GetComponent<UISlider>();
        tempHpGo = new GameObject();
        tempHpTransform = tempHpGo.transform;
    }
    void OnEnable()
    {
        if (!firstLoad)
        {
            // Callers must assign assignedEnemy before enabling, since both setup and Update read
            // it.
            SetupEnemy(assignedEnemy);
            SetDeactivateTimer();
        }
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }

    public virtual void Start()
    {
        // Start clears firstLoad and always hides the bar, so only later enables from the pool run
        // setup.
        firstLoad = false;

        if (!firstLoad)
        {
            gameObject.SetActive(false);
        }
    }
    public void SetupEnemy(Enemy enemy)
    {
        yOffset = enemy.hpYOffset;
        enemy.hpBar = this;
        // The cast avoids integer division: hp 30 of maxHp 40 gives 0.75, not 0.
        AdjustSlider((float)enemy.hp / enemy.maxHp);
    }
    public void AdjustSlider(float percent)
    {
        SetDeactivateTimer();
        healthSlider.value = percent;
    }
    void SetDeactivateTimer()
    {
        // Stopping the old timer keeps a single countdown alive, so a fresh hit postpones hiding.
        if (healthBarTimerCo != null)
        {
            StopCoroutine(healthBarTimerCo);
        }
        healthBarTimerCo = StartCoroutine(HealthBarTimer());
    }
    IEnumerator HealthBarTimer()
    {
        yield return new WaitForSeconds(5f);
        DeactivateHealthBar();
    }

    public void DeactivateHealthBar()
    {
        assignedEnemy.hpBar = null;
        assignedEnemy = null;
        PoolManager.Instance.DeSpawnHpBar();
        gameObject.SetActive(false);
    }
    void Update()
    {
        var tempPos = new Vector2(assignedEnemy.transform.position.x, assignedEnemy.transform.position.y + yOffset);
        tempHpTransform.position = tempPos;
        NGUIMath.OverlayPosition(transform, tempHpTransform);
    }
}
