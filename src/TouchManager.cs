/*
 * Turns EasyTouch gestures into three player actions. Taps spawn a tap collider whose strength
 * comes from a recharging timer, swipes spawn barriers that cost fuel, and held touches arm and
 * drop bombs. Handlers set flags that later handlers read, so a swipe start cancels bomb charging
 * and each swipe yields at most one barrier. Update recharges the tap timer and barrier fuel and
 * drives the tap strength bar.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using UnityEngine.SceneManagement;

public class TouchManager : MonoBehaviour {

    /// <summary>
    /// Set once a bomb is dropped or refused during a hold, so DropBomb does nothing on later
    /// frames. It is cleared in On_LongTapEnd.
    /// </summary>
    private bool droppedBomb;
    private bool chargingLongTap = false;
    private bool chargeBomb = false;
    /// <summary>
    /// Restarted at 1 on each touch start. It grows at twice real time during a BombCharge hold,
    /// and its negation becomes chargeBombMultiplier.
    /// </summary>
    private float chargeBombTimer = 1.0f;
    private float chargeBombMultiplier = 0.0f;
    private float scaleToSubtract = 0.0f;
    [HideInInspector] public float trueTimeTilBombArms;
    private float timetilBombArms = 0.7f;
    private float bombArmTimer = 0.0f;
    public static Vector3 comboBombLocation = Vector3.zero;
    public  GameObject bombCharger;

    public UIRoot thisUIRoot;
    private UISprite thisBombCharger;

    //Swiping stuff
    private Vector2 swipeStartPoint;
    /// <summary>
    /// swipeStarted lets On_TouchDown build a barrier mid-swipe; swipeHappened limits each swipe to
    /// one CreateBarrier result.
    /// </summary>
    private bool swipeStarted;
    private bool swipeHappened;
    //Private stuff
    private Pool barrierPool;

    public static float fuelRechargeRate;
    /// <summary>
    /// Start sets these false except in scenes Level1-1 to Level1-4, where they keep whatever
    /// values they already had.
    /// </summary>
    public static bool tapDisabled;
    public static bool barrierDisabled;
    public static bool bombDisabled;

    Scene currentScene;

    //Tapping stuff
    [HideInInspector] public static float currentTaptimer = 0f;
    public static float tapChargeMultiplier = 0.0f;
    private float maxTapTimer = 2.0f;

    public UISlider tapStrengthBar;
    public UISprite tapStrColor;
    /// <summary>
    /// Colour stops for the tap strength bar, blended by SetTapStrColor from empty to full charge.
    /// </summary>
    Color[] tapStrColors = new Color[5];
    /// <summary>
    /// Lets the recharge sound and flash play once per full charge; Tap sets it again.
    /// </summary>
    bool canPlayTapAgain;
    FlasherUI chargeBarFlasher;
    public PlayingHUDManager hudManager;

    /// <summary>
    /// A scene object whose transform holds a touch's world position, so NGUI can place the bomb
    /// charger over it.
    /// </summary>
    private GameObject tempGesturePosition;
    private Transform gestureTransform;

    private float bombChargeSoundTimer;

    void Awake() {
        barrierPool = GameObject.FindGameObjectWithTag("BarrierPool").GetComponent<Pool>();
        // The bomb charger prefab is cloned under the UI root and hidden until a hold passes a
        // quarter of its arm time.
        thisBombCharger = NGUITools.AddChild(this.thisUIRoot.gameObject, this.bombCharger.gameObject).GetComponent<UISprite>();
        chargeBarFlasher = tapStrColor.gameObject.GetComponent<FlasherUI>();
        NGUITools.SetActive(thisBombCharger.gameObject, false);

        tapStrColors[0] = new Color32(56, 244, 107, 150);
        tapStrColors[1] = new Color32(55, 226, 217, 175);
        tapStrColors[2] = new Color32(51, 164, 231, 200);
        tapStrColors[3] = new Color32(151, 21, 173, 225);
        tapStrColors[4] = new Color32(193, 0, 84, 255);

        currentTaptimer = 0.0f;

        tempGesturePosition = new GameObject();
        tempGesturePosition.name = "Temp Gesture Position";
        gestureTransform = tempGesturePosition.transform;
    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disabled manager stops receiving
    /// gesture and bomb-hit events.
    /// </summary>
    void OnEnable() {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_DoubleTap += On_DoubleTap;
        EasyTouch.On_LongTapEnd += On_LongTapEnd;
        EasyTouch.On_TouchDown += On_TouchDown;
        Enemy.bombHitEnemyEvent += BombIncreaseTapTimer;
    }

    void OnDisable() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_DoubleTap -= On_DoubleTap;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
        EasyTouch.On_LongTapEnd -= On_LongTapEnd;
        EasyTouch.On_TouchDown -= On_TouchDown;
        Enemy.bombHitEnemyEvent -= BombIncreaseTapTimer;
    }

    void Start() {
        canPlayTapAgain = true;

        // Shortens the 0.7 s arm time by the bombSetFaster fraction; for example, 0.2 gives 0.7 -
        // 0.14 = 0.56 s.
        trueTimeTilBombArms = timetilBombArms - (timetilBombArms * GameState.playerStats.bombSetFaster);

        GameState.playerStats.focusDead = false;
        TouchManager.barrierFuel = GameState.playerStats.maxBarrierFuel;
        TouchManager.fuelRechargeRate = GameState.playerStats.barrierRechargeRate;

        currentScene = SceneManager.GetActiveScene();

        if(currentScene != SceneManager.GetSceneByName("Level1-1") && currentScene != SceneManager.GetSceneByName("Level1-2") && currentScene != SceneManager.GetSceneByName("Level1-3") && currentScene != SceneManager.GetSceneByName("Level1-4"))
        {
        TouchManager.tapDisabled = false;
        TouchManager.barrierDisabled = false;
        TouchManager.bombDisabled = false;
        }
  tapChargeMultiplier = 0;
    }
    /// <summary>
    /// Maps a charge from 0 to maxTapTimer onto the five colours. For example, 1.25 s gives percent
    /// 0.625 and iValf 2.5, so the colour lies halfway between stops 2 and 3.
    /// </summary>
    void SetTapStrColor(float value) {
        int count = tapStrColors.Length;
        if(value > maxTapTimer) {
            value = maxTapTimer;
        }
        float percent = value / maxTapTimer;
        float iValf = percent * (count - 1);
        Color start = tapStrColors[(int)iValf];
        Color end;
        // At full charge iValf is 4, the last index, so iValf + 1 would run past the array; the
        // last stop is used for both ends instead.
        if(percent == 1) {
            end = tapStrColors[count - 1];
        } else {
            end = tapStrColors[(int)iValf + 1];
        }
        float lerpValue = iValf - ((int)iValf);
        tapStrColor.color = Color.Lerp(start, end, lerpValue);
    }

    /// <summary>
    /// Single and double taps both go to Tap. Both are ignored while paused, after focus dies or
    /// after victory.
    /// </summary>
    void On_SimpleTap(Gesture gesture) {
        if(GameState.isPaused || GameState.playerStats.focusDead || UIManager.victory) {
            return;
        }
        Tap(gesture);
    }

    void On_DoubleTap(Gesture gesture) {
        if(GameState.isPaused || GameState.playerStats.focusDead || UIManager.victory) {
            return;
        }
        Tap(gesture);
    }

    /// <summary>
    /// A swipe cancels the bomb charge for this touch: the charger is hidden and chargingLongTap
    /// and chargeBomb are cleared. swipeHappened is cleared so this swipe may make one barrier.
    /// </summary>
    void On_SwipeStart(Gesture gesture) {
        NGUITools.SetActive(thisBombCharger.gameObject, false);
        chargeBomb = false;
        swipeHappened = false;
        swipeStarted = true;
        swipeStartPoint = Camera.main.ScreenToWorldPoint(gesture.startPosition);
        chargingLongTap = false;
    }

    void On_SwipeEnd(Gesture gesture) { //For preventing swipes mid-air
        if(GameState.isPaused || GameState.playerStats.focusDead || UIManager.victory) {
            return;
        }

        swipeStarted = false;
        // When the pool already holds barrierMax + 1 or more barriers, the oldest one (index 0) is
        // cleared first.
        if(barrierPool.barrierList.Count >= GameState.playerStats.barrierMax + 1) {
            barrierPool.barrierList[0].InstantClear();
        }
        // This has no effect if On_TouchDown already built this swipe's barrier.
        Swipe(gesture);
    }

    void On_TouchStart(Gesture gesture) { //Spawning long tap bomb
        chargingLongTap = true;
        gestureTransform.position = Camera.main.ScreenToWorldPoint(gesture.position);
        NGUIMath.OverlayPosition(thisBombCharger.gameObject.transform, gestureTransform);

        bombArmTimer = 0.0f;
        chargeBombTimer = 1.0f;
    }

    /// <summary>
    /// Runs on each frame a touch is held, which is why the timers below grow by Time.deltaTime.
    /// </summary>
    void On_TouchDown(Gesture gesture) {
        if(GameState.isPaused || GameState.playerStats.focusDead || UIManager.victory) {
            return;
        }
        if(swipeStarted) { //For spawning the correct barrier mid-swipe
            // Converts the screen-pixel drag distance to barrier length; for example, 500 px gives
            // about 0.503. Once that reaches maxBarrierLength, the barrier is built before the
            // finger lifts.
            float lineLength = 0.001006f;
            float draggedLength = Vector2.Distance(gesture.position, gesture.startPosition) * lineLength;
            if(draggedLength >= GameState.playerStats.maxBarrierLength) { //if already longer than the max barrier length
                CreateBarrier(gesture);
            }
        }

        if(chargingLongTap) { //pressed and holding, bomb spawn and increase size of it if you have the skill
            // With BombCombo, buzzKillMultiplier is 0.75 while the touch is held and returns to 1
            // in On_TouchUp.
            if(GameState.playerStats.Skills.Contains("BombCombo")) {
                if(Excitement.buzzKillMultiplier != 0.75f) {
                    Excitement.buzzKillMultiplier = 0.75f;
                }
            }

            bombArmTimer += Time.deltaTime; //time till it's safe to blow up

            float percentage = bombArmTimer / trueTimeTilBombArms;
            // Unless bombs are disabled, the charger appears after a quarter of the arm time, its
            // fill follows the arm fraction, and a charge sound plays every 0.1 s.
            if(percentage > 0.25f && !bombDisabled) {
                bombChargeSoundTimer += Time.deltaTime;
                if(bombChargeSoundTimer >= 0.1f)
                {
                    SFXHelper.PlaySFX(SFX.instance.bombPowerup, 0.3f);
                    bombChargeSoundTimer = 0;
                }
                if(!thisBombCharger.gameObject.activeSelf) {
                    NGUITools.SetActive(this.thisBombCharger.gameObject, true);
                }
                this.thisBombCharger.fillAmount = percentage;
            }
            // Called on every frame after arming; DropBomb's droppedBomb check limits each hold to
            // one bomb.
            if(bombArmTimer >= trueTimeTilBombArms) {
                    DropBomb(gesture);
            }
            // With BombCharge the bomb is spawned on release instead. Holding 0.5 s raises the
            // timer from 1 to 2, so the multiplier is -2.
            if(GameState.playerStats.Skills.Contains("BombCharge") && !bombDisabled) {
                chargeBombTimer += Time.deltaTime * 2;
                if(!chargeBomb) {
                    chargeBomb = true;
                }
                chargeBombMultiplier = -chargeBombTimer; //reversed for our lerp purposes
            }
        }
    }

    /// <summary>
    /// Release always hides the charger. A bomb is spawned here only when BombCharge set chargeBomb
    /// and no swipe cleared it.
    /// </summary>
    void On_TouchUp(Gesture gesture) {
        if(GameState.playerStats.Skills.Contains("BombCombo")) {
            if(Excitement.buzzKillMultiplier != 1.0f) {
                Excitement.buzzKillMultiplier = 1.0f;
            }
        }
        NGUITools.SetActive(this.thisBombCharger.gameObject, false);
        if(chargeBomb) {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(gesture.position);
            worldPos = new Vector3(worldPos.x, worldPos.y, 0);
            comboBombLocation = worldPos;
            PoolManager.Instance.SpawnBomb(worldPos, chargeBombMultiplier);
            SFXHelper.PlaySFX(SFX.instance.bombSet, 0.5f);
            droppedBomb = true;
            chargingLongTap = false;
            chargeBomb = false;
        }
    }
    /// <summary>
    /// Without BombCharge, this spawns the bomb as soon as arming completes, with multiplier 0.
    /// With BombCharge it spawns nothing and leaves the spawn to On_TouchUp. If bombs are disabled,
    /// the fail sound plays once because droppedBomb is set.
    /// </summary>
    void DropBomb(Gesture gesture) { //have to check not to spawn bombs if the player is in a swipe
        if(!droppedBomb) {
            if(bombDisabled) {
                SFXHelper.PlaySFX(SFX.instance.cantUseSkill, 0.5f);
                droppedBomb = true;
                return;
            }
            if(!GameState.playerStats.Skills.Contains("BombCharge")) {
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(gesture.position);
                worldPos = new Vector3(worldPos.x, worldPos.y, 0);
                comboBombLocation = worldPos;
                PoolManager.Instance.SpawnBomb(worldPos, 0.0f);
                SFXHelper.PlaySFX(SFX.instance.bombSet, 0.3f);
                droppedBomb = true;
                chargingLongTap = false;
                NGUITools.SetActive(this.thisBombCharger.gameObject, false);
            }
        }
    }

    void On_LongTapEnd(Gesture gesture) {
        droppedBomb = false;
    }

    float CalcDistance(float origin, float pos) {
        return Mathf.Abs(origin - pos);
    }

    void Tap(Gesture gesture) {
        if(tapDisabled) {
            SFXHelper.PlaySFX(SFX.instance.cantUseSkill, 0.5f);
            return;
        }
        if(chargeBarFlasher.flashing) {
            chargeBarFlasher.StopFlashing();
        }
        Vector3 worldPos;

        //Player isn't confused or have false hit, spawn normally
        if(!GameState.playerStats.confused) {
            worldPos = Camera.main.ScreenToWorldPoint(gesture.position);
        } else { //player is confused, spawn opposite way from where Focus is
            // The touch is reflected through Focus's screen position on each axis. Both branches
            // give 2 * focus - finger; for example, focus x 400 and finger x 500 give 300.
            float mirroredX = gesture.position.x;
            float mirroredY = gesture.position.y;

            Vector2 originalFingerPos = gesture.position;
            Vector2 focusPos = Camera.main.WorldToScreenPoint(Focus.focusPos);

            if(focusPos.x <= originalFingerPos.x) {
                mirroredX = focusPos.x - CalcDistance(focusPos.x, originalFingerPos.x);
            }
            if(focusPos.x > originalFingerPos.x) {
                mirroredX = focusPos.x + CalcDistance(focusPos.x, originalFingerPos.x);
            }
            if(focusPos.y <= originalFingerPos.y) {
                mirroredY = focusPos.y - CalcDistance(focusPos.y, originalFingerPos.y);
            }
            if(focusPos.y > originalFingerPos.y) {
                mirroredY = focusPos.y + CalcDistance(focusPos.y, originalFingerPos.y);
            }
            worldPos = Camera.main.ScreenToWorldPoint(new Vector2(mirroredX, mirroredY));
        }

        // z is set to 0 so the collider sits in the z = 0 plane, whatever depth the conversion
        // produced.
        worldPos.z = 0;
        // The multiplier reflects the charge at the moment of the tap.
        tapChargeMultiplier = CalcTapMultiplier(TouchManager.currentTaptimer);
        PoolManager.Instance.SpawnTapCollider(worldPos);
        canPlayTapAgain = true;
    }

    void Swipe(Gesture gesture) {
        CreateBarrier(gesture);
    }

    /// <summary>
    /// Length is the screen drag scaled by lineLength and clamped to 0.1 to maxBarrierLength.
    /// Position is the world-space midpoint between the swipe start and the current touch.
    /// </summary>
    void CreateBarrier(Gesture gesture) {

        if(!swipeHappened) {
            if(barrierDisabled) {
                SFXHelper.PlaySFX(SFX.instance.cantUseSkill, 0.5f);
                swipeHappened = true;
                return;
            }
            // With too little fuel, none is spent: the fuel bar flashes and a grey barrier with
            // the failure sound is spawned instead.
            if(TouchManager.barrierFuel < GameState.playerStats.barrierCost) {
                hudManager.FlashBar();
                float lineLength = 0.001006f;
                float draggedLength = Vector2.Distance(gesture.position, gesture.startPosition) * lineLength;
                if(draggedLength < 0.1f) {
                    draggedLength = 0.1f;
                }
                if(draggedLength > GameState.playerStats.maxBarrierLength) {
                    draggedLength = GameState.playerStats.maxBarrierLength;
                }
                Vector2 tempLocation = Camera.main.ScreenToWorldPoint(gesture.position);

                Vector2 location = new Vector2((swipeStartPoint.x + tempLocation.x) * 0.5f,
                                    (swipeStartPoint.y + tempLocation.y) * 0.5f);

                float xComponent = tempLocation.x - swipeStartPoint.x;
                float yComponent = tempLocation.y - swipeStartPoint.y;
                float angleDegrees = Mathf.Atan2(yComponent, xComponent) * Mathf.Rad2Deg;
                Quaternion rotation = Quaternion.Euler(0, 0, angleDegrees);
                PoolManager.Instance.SpawnGreyBarrier(location, rotation, draggedLength);
                SFXHelper.PlaySFX(SFX.instance.barrierFailed, 0.5f);
            } else {
                TouchManager.barrierFuel -= GameState.playerStats.barrierCost;
                float lineLength = 0.001006f;
                float draggedLength = Vector2.Distance(gesture.position, gesture.startPosition) * lineLength;
                if(draggedLength < 0.1f) {
                    draggedLength = 0.1f;
                }
                if(draggedLength > GameState.playerStats.maxBarrierLength) {
                    draggedLength = GameState.playerStats.maxBarrierLength;
                }
                Vector2 tempLocation = Camera.main.ScreenToWorldPoint(gesture.position);
                Vector2 location = new Vector2((swipeStartPoint.x + tempLocation.x) * 0.5f,
                                    (swipeStartPoint.y + tempLocation.y) * 0.5f);

                float xComponent = tempLocation.x - swipeStartPoint.x;
                float yComponent = tempLocation.y - swipeStartPoint.y;
                // The swipe collider is turned 90 degrees less than the swipe, while the grey
                // barrier takes the raw angle. For a rightward swipe that is -90 versus 0.
                float angleDegrees = Mathf.Atan2(yComponent, xComponent) * Mathf.Rad2Deg - 90.0f;
                Quaternion rotation = Quaternion.Euler(0, 0, angleDegrees);
                PoolManager.Instance.SpawnSwipeCollider(location, rotation, draggedLength);
            }
            swipeHappened = true;
        }
    }

    /// <summary>
    /// Strength grows with the square of the charge fraction: 1 s of 2 gives 0.25, and full charge
    /// gives 1.0. With HotSpot, a charge strictly between 80% and 90% (1.6 to 1.8 s) returns 1.2,
    /// which exceeds full charge.
    /// </summary>
    float CalcTapMultiplier(float currentTime) {
        float tapMultiplier;
        float normalizedTime = currentTime / maxTapTimer;
        if(normalizedTime > 0.8f && normalizedTime < 0.9f && GameState.playerStats.Skills.Contains("HotSpot")) {
            tapMultiplier = 1.2f;
        } else {
            tapMultiplier = Mathf.Pow(normalizedTime, 2.0f);
        }
        return tapMultiplier;
    }

    /// <summary>
    /// Shared fuel, read by the barrier label; Update refills it and clamps it to the player's
    /// maximum.
    /// </summary>
    public static float barrierFuel = 0;

    /// <summary>
    /// Raised by Enemy.bombHitEnemyEvent; each bomb hit adds 0.1 s of tap charge, which Update then
    /// caps.
    /// </summary>
    void BombIncreaseTapTimer() {
        currentTaptimer += 0.1f;
    }

    void BarrierIncreaseTapTimer() {
        currentTaptimer += 0.025f;
    }

    void Update() {
        if(currentTaptimer < maxTapTimer) {
            // Charge rises by tapChargeSpeed seconds per second, so at speed 1 an empty bar fills
            // in 2 s.
            currentTaptimer += Time.deltaTime * GameState.playerStats.tapChargeSpeed;
            SetTapStrColor(currentTaptimer);
            if(currentTaptimer > maxTapTimer) {
                currentTaptimer = maxTapTimer;
            }
            // The exact comparison holds because the charge was just clamped. The sound and flash
            // then wait until canPlayTapAgain is set again.
            if(currentTaptimer == maxTapTimer && canPlayTapAgain) {
                SFXHelper.PlaySFX(SFX.instance.tapRecharge, 0.45f);
                chargeBarFlasher.StartFlashColors(0.08f, tapStrColor);
                canPlayTapAgain = false;
            }
        }
        // Also catches charge that bomb hits add while the bar is already full, when the block
        // above is skipped.
        if(currentTaptimer > maxTapTimer) {
            currentTaptimer = maxTapTimer;
        }
        tapStrengthBar.value = currentTaptimer / maxTapTimer;


        if(Input.GetKeyDown(KeyCode.P) && GameState.playerStats.debugModeOn) {
            if(Time.timeScale == 1.0f) {
                GameState.isPaused = true;
                Time.timeScale = 0.0f;
            } else if(Time.timeScale == 0.0f) {
                GameState.isPaused = false;
                Time.timeScale = 1.0f;
            }
        }
        if(Input.GetKeyDown(KeyCode.D) && GameState.playerStats.debugModeOn) {
        }
        // Fuel above the maximum is cut back to it. Below the maximum it recharges at
        // fuelRechargeRate per second, which can overshoot for one frame before the next clamp,
        // and a negative value is raised to 0.
        if(barrierFuel > GameState.playerStats.maxBarrierFuel) {
            barrierFuel = GameState.playerStats.maxBarrierFuel;
        } else if(barrierFuel < GameState.playerStats.maxBarrierFuel) {
            barrierFuel += TouchManager.fuelRechargeRate * Time.deltaTime;
            if(barrierFuel < 0) {
                barrierFuel = 0;
            }
        }
    }
}
