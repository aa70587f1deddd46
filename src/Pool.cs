/*
 * Keeps a fixed set of pre-made copies of one template object and reuses them by turning them on
 * and off instead of creating new ones. LoadPool fills objList once, and each public Spawn method
 * then moves the shared cursor current forward one slot and starts a coroutine that walks the ring
 * until it finds an inactive copy, sets it up for its use and activates it. currentActiveObjs is
 * the shared count that every spawn path checks and raises, and Despawn is the only member here
 * that lowers it. LoadPool must run before any spawn call, because every search reads objList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour {
    /// <summary>
    /// Template that every pooled copy is cloned from; LoadPool moves it off-screen first.
    /// </summary>
    public GameObject poolObj;
    /// <summary>
    /// Ring of pooled copies, sized maxObjs by LoadPool; slots are never replaced after loading.
    /// </summary>
    GameObject[] objList;
    /// <summary>
    /// Cached length of objList, used as the wrap-around bound for current.
    /// </summary>
    int listCount;
    [HideInInspector]
    public int currentActiveObjs = 0;

    public bool dontLoadOnThisLevel;
    /// <summary>
    /// Position given to the template before cloning, so copies made by Instantiate start out of
    /// view.
    /// </summary>
    Vector2 offScreenHoldingArea = new Vector2(5000, 5000);

    public bool UIPool;
    /// <summary>
    /// Number of copies LoadPool creates and the cap on currentActiveObjs.
    /// </summary>
    public int maxObjs = 60;
    /// <summary>
    /// Cursor into objList; starting at -1 makes the first spawn step to slot 0.
    /// </summary>
    int current = -1;

    [HideInInspector]
    public List<SwipeCollider> barrierList;

    /// <summary>
    /// Builds the pool in one pass; calling it again replaces objList with a fresh set of copies.
    /// </summary>
    public void LoadPool () {
        poolObj.transform.position = offScreenHoldingArea;
        objList = new GameObject[maxObjs];
        for (int i = 0; i < maxObjs; i++) {
            GameObject addedObj;
            // UI pools parent each copy under this object through NGUI so it joins this UI
            // hierarchy; other pools create free-standing copies.
            if (UIPool) {
                addedObj = NGUITools.AddChild (this.gameObject, poolObj);
            } else {
                addedObj = Instantiate (poolObj);
            }
            // Suffixing the index gives each copy a distinct name, for example template "Bullet"
            // gives "Bullet0" through "Bullet59" with the default maxObjs.
            addedObj.name = poolObj.name + i;
            objList[i] = addedObj;
        }
        listCount = objList.Length;
    }

    /// <summary>
    /// Walks forward from current until it finds an inactive copy, then places and activates it; it
    /// runs as a coroutine because each occupied slot costs one frame.
    /// </summary>
    IEnumerator FindUnusedCurrent (Vector3 spawnPosition, bool addAsEnemyLeft) {
        while (objList[current].activeSelf) {
            // Fires once every slot is in use, so a search that cannot find a free slot ends.
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            // Wraps the cursor, for example with listCount 60 a cursor at 59 steps to 60 and
            // becomes 0.
            if (current >= listCount) {
                current = 0;
            }
            // Waits a frame before checking the next slot, so a copy freed in the meantime can be
            // picked up.
            yield return null;
        }
        // Checks the cap again because other searches may have filled the pool during the frames
        // spent waiting.
        if (currentActiveObjs < maxObjs) {
            // Forces z to 0 so the copy lies on the same depth plane as the rest of the play
            // field.
            spawnPosition = new Vector3 (spawnPosition.x, spawnPosition.y, 0);
            objList[current].transform.position = spawnPosition;
            if (addAsEnemyLeft) {
                // Raises the shared enemy tally only when the copy is really activated, so it is
                // not raised when the search gives up.
                SpawnManager.enemiesLeft++;
            }
            objList[current].SetActive (true);
            currentActiveObjs++;
        }
    }

    /// <summary>
    /// Same search as the positioned overload, but the copy lets its own script pick where it
    /// appears.
    /// </summary>
    IEnumerator FindUnusedCurrent (bool addToEnemiesLeft) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        // Parks the copy far away first, so it is not seen at a stale position before its script
        // moves it.
        objList[current].transform.position = new Vector2 (10000, 10000);
        // Checks Enemy before WallBouncer; a copy with neither is still activated, only with an
        // error logged.
        if (objList[current].GetComponent<Enemy> () != null) {
            objList[current].GetComponent<Enemy> ().spawnInRandomPosition = true;
        } else if (objList[current].GetComponent<WallBouncer> () != null) {
            objList[current].GetComponent<WallBouncer> ().spawnInRandomPosition = true;
        } else {
            Debug.LogError (objList[current] + " doesn't have an Enemy script. Don't know where to put this bugger.");
        }

        if (addToEnemiesLeft) {
            SpawnManager.enemiesLeft++;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    /// <summary>
    /// Advances the cursor past the slot used last so the search starts on a new one; nothing
    /// happens when the pool is full.
    /// </summary>
    public void Spawn (Vector3 spawnPosition, bool addAsEnemyLeft) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrent (spawnPosition, addAsEnemyLeft));
        }
    }

    public void Spawn (bool addToEnemiesLeft) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrent (addToEnemiesLeft));
        }
    }

    /// <summary>
    /// Sets up a projectile-like copy with its source enemy, damage and speed; the copy must carry
    /// an Enemy component, while Bullet settings apply only when that component exists.
    /// </summary>
    IEnumerator FindUnusedCurrentWithGameObject (Vector3 spawnPosition, Enemy enemy, int dmg, float speed, bool doNotPointToFocus) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        spawnPosition = new Vector3 (spawnPosition.x, spawnPosition.y, 0);
        objList[current].transform.position = spawnPosition;
        // ReflectBarrierDamage is only looked up when an enemy is given, so a null enemy leaves
        // the previous owner in place.
        if (enemy != null) {
            objList[current].GetComponent<ReflectBarrierDamage> ().enemy = enemy;
        }
        objList[current].GetComponent<Enemy> ().collideDamage = dmg;
        if (objList[current].GetComponent<Bullet> () != null) {
            objList[current].GetComponent<Bullet> ().bulletSpeed = speed;
        }
        if (objList[current].GetComponent<Bullet> () != null) {
            objList[current].GetComponent<Bullet> ().dontPointToFocus = doNotPointToFocus;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    /// <summary>
    /// Rotated variant of the projectile search; unlike the other overload it assigns the enemy
    /// without a null check, so the copy must carry ReflectBarrierDamage.
    /// </summary>
    IEnumerator FindUnusedCurrentWithGameObject (Vector3 spawnPosition, Enemy enemy, int dmg, float speed, Quaternion angle, bool doNotPointToFocus) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        spawnPosition = new Vector3 (spawnPosition.x, spawnPosition.y, 0);
        objList[current].transform.position = spawnPosition;
        objList[current].transform.rotation = angle;
        if (objList[current].GetComponent<Bullet> () != null) {
            objList[current].GetComponent<Bullet> ().dontPointToFocus = doNotPointToFocus;
        }
        objList[current].GetComponent<ReflectBarrierDamage> ().enemy = enemy;
        objList[current].GetComponent<Enemy> ().collideDamage = dmg;
        if (objList[current].GetComponent<Bullet> () != null) {
            objList[current].GetComponent<Bullet> ().bulletSpeed = speed;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    /// <summary>
    /// Entry point for the unrotated projectile setup; the pool must hold copies carrying an Enemy
    /// component.
    /// </summary>
    public void SpawnWithGameObject (Vector3 spawnPosition, Enemy enemy, int dmg, float speed, bool doNotPointToFocus) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentWithGameObject (spawnPosition, enemy, dmg, speed, doNotPointToFocus));
        }
    }

    public void SpawnWithGameObject (Vector3 spawnPosition, Enemy enemy, int dmg, float speed, Quaternion angle, bool doNotPointToFocus) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentWithGameObject (spawnPosition, enemy, dmg, speed, angle, doNotPointToFocus));
        }
    }

    /// <summary>
    /// Places a damage label; spawnPosition is read as viewport coordinates, so (0.5, 0.5, z) maps
    /// to the centre of the UI camera's view.
    /// </summary>
    IEnumerator FindUnusedDmgNumbs (Vector3 spawnPosition, int dmg, Color color) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = UICamera.mainCamera.ViewportToWorldPoint (spawnPosition);
        if (objList[current].GetComponent<UILabel> () != null) {
            objList[current].GetComponent<UILabel> ().color = color;
        }
        // The number text is pushed through DmgNumber rather than set on the label directly.
        if (objList[current].GetComponent<DmgNumber> () != null) {
            objList[current].GetComponent<DmgNumber> ().UpdateDamageText (dmg);
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnDmgNumbers (Vector3 spawnPos, int dmg, Color color) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedDmgNumbs (spawnPos, dmg, color));
        }
    }

    /// <summary>
    /// Binds a health bar copy to the given enemy; the bar's position is left to HPSlider.
    /// </summary>
    IEnumerator FindUnusedHpBar (Enemy enemy) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }

        if (objList[current].GetComponent<HPSlider> () != null) {
            objList[current].GetComponent<HPSlider> ().assignedEnemy = enemy;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnHealthBar (Enemy enemy) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedHpBar (enemy));
        }
    }

    /// <summary>
    /// Places a pickup copy and stores its value on the Bean component when that component exists.
    /// </summary>
    IEnumerator FindUnusedCurrentBeans (Vector3 spawnPosition, int value) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = spawnPosition;
        if (objList[current].GetComponent<Bean> () != null) {
            objList[current].GetComponent<Bean> ().value = value;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnBean (Vector3 spawnPos, int value) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentBeans (spawnPos, value));
        }
    }

    /// <summary>
    /// Places a swipe copy so that rotation sets its direction and swipeLength its length.
    /// </summary>
    IEnumerator FindUnusedCurrentSwipes (Vector3 spawnPos, Quaternion rotation, float swipeLength) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = spawnPos;
        objList[current].transform.rotation = rotation;
        // Keeps the current x scale and sets only y, so a swipeLength of 3 stretches the copy to
        // three times its unit height.
        objList[current].transform.localScale = new Vector2 (objList[current].transform.localScale.x, swipeLength);
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnSwipe (Vector3 spawnPos, Quaternion rotation, float swipeLength) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentSwipes (spawnPos, rotation, swipeLength));
        }
    }

    /// <summary>
    /// Places an explosion copy and passes the charge multiplier on to its ExplosionCollider when
    /// present.
    /// </summary>
    IEnumerator FindUnusedCurrentBombs (Vector3 spawnPos, float chargeMultiplier) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = spawnPos;
        if (objList[current].GetComponent<ExplosionCollider> () != null) {
            objList[current].GetComponent<ExplosionCollider> ().chargeMultiplier = chargeMultiplier;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnBomb (Vector3 spawnPos, float chargeMultiplier) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentBombs (spawnPos, chargeMultiplier));
        }
    }

    /// <summary>
    /// Places a tap marker sized from the player's current tap radius.
    /// </summary>
    IEnumerator FindUnusedCurrentTaps (Vector3 spawnPos) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = spawnPos;
        if (objList[current].GetComponent<tk2dSprite> () != null) {
            tk2dSprite tapSprite = objList[current].GetComponent<tk2dSprite> ();
            // Scales uniformly, for example a tapRadius of 1.5 gives a sprite scale of (1.5, 1.5).
            tapSprite.scale = Vector2.one * GameState.playerStats.tapRadius;
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnTap (Vector3 spawnPos) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedCurrentTaps (spawnPos));
        }
    }

    /// <summary>
    /// Only lowers the count; deactivating the copy is left to the caller, and each release must be
    /// matched with one call here or the cap check drifts.
    /// </summary>
    public void Despawn () {
        // Guards against going below zero when Despawn is called more often than spawns.
        if (currentActiveObjs > 0) {
            currentActiveObjs--;
        }
    }

    IEnumerator FindUnusedSpawnWithRotation (Vector3 spawnPos, Quaternion rotation) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        objList[current].transform.position = spawnPos;
        objList[current].transform.rotation = rotation;
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    /// <summary>
    /// The only spawn entry here that logs an error when the pool is full; the others skip
    /// silently.
    /// </summary>
    public void SpawnWithRotation (Vector3 spawnPos, Quaternion rotation) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedSpawnWithRotation (spawnPos, rotation));
        } else {
            Debug.LogError ("Too many " + poolObj.name + " to make another");
        }
    }

    /// <summary>
    /// Places a bullet copy at depth 0 and gives it its collision damage; a copy without Bullet is
    /// still activated.
    /// </summary>
    IEnumerator FindUnusedBullet (Vector3 spawnPosition, int dmg) {
        while (objList[current].activeSelf) {
            if (currentActiveObjs >= maxObjs) {
                Debug.LogError ("Max objects was hit while trying to find an inactive one... somehow");
                yield break;
            }
            current++;
            if (current >= listCount) {
                current = 0;
            }
            yield return null;
        }
        spawnPosition = new Vector3 (spawnPosition.x, spawnPosition.y, 0);
        objList[current].transform.position = spawnPosition;
        if (objList[current].GetComponent<Bullet> () != null) {
            objList[current].GetComponent<Bullet> ().collideDamage = dmg;
        } else {
            Debug.LogError ("Tried to spawn an item as a bullet but it doesn't have a bullet component. Probably need to make this bullet's script a child of bullet.");
        }
        objList[current].SetActive (true);
        currentActiveObjs++;
    }

    public void SpawnBulletWithDamage (Vector3 spawnPosition, int dmg) {
        if (currentActiveObjs < maxObjs) {
            current++;
            if (current >= listCount) {
                current = 0;
            }
            StartCoroutine (FindUnusedBullet (spawnPosition, dmg));
        }
    }
}
