/*
 * An enemy that orbits its parent Orber, spinning faster as the parent loses hp, and raises a
 * static event when it dies.
 */
using UnityEngine;

public class Orb : Enemy
{
    public Orber parentOrb;

    public delegate void OnOrbDeathEvent();
    public static event OnOrbDeathEvent OnOrbDeath;

    private float thisRotationSpeed;
    private Vector3 startingPos;


    public override void Awake()
    {
        base.Awake();
        // Restored on enable so each reuse starts at the same offset from the parent.
        startingPos = transform.localPosition;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        transform.localPosition = startingPos;
    }


    public override void Update()
    {
        base.Update();

        float rotationMax = 100;

        // At full parent hp this gives 0, which is raised to 5 degrees per second; half hp gives
        // 50π ≈ 157, and zero hp about 314.
        thisRotationSpeed = Mathf.PI * rotationMax * (1 - ((float)parentOrb.hp / parentOrb.maxHp));


        if(thisRotationSpeed < 5)
        thisRotationSpeed = 5;

        transform.RotateAround(parentOrb.transform.position, Vector3.forward, thisRotationSpeed * Time.deltaTime);
    }

    public override void Dead(bool silent)
    {

        if (OnOrbDeath != null)
        {
            OnOrbDeath.Invoke();
        }
        base.Dead(silent);
    }
}
