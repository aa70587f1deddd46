/*
 * Controls one level button on the map: its resting color, a particle highlight for unbeaten
 * levels, and centering. Unbeaten levels get a color by stage and a particle that waits for the
 * parent panel to fade in and for the level description to close. Beaten levels get a dim color
 * and no particle. MapUI's show event stops the particle and marks the description open; its hide
 * event runs OnDeselect, which clears that mark and restarts the particle.
 */
using UnityEngine;
using System.Collections;

public class LevelBtnInfo : MonoBehaviour
{
    [HideInInspector]
    public UIButton thisBtn;
    public LevelData levelData;
    [HideInInspector]
    public ParticleSystem thisParticle;
    UISprite parentUISprite;
    UISprite thisUISprite;
    [HideInInspector]public bool selected;
    bool levelDescScreenIsUp;
    bool thisIsTheLastLevelLoaded;
    TweenColor tweenColor;
    Color offColor = new Color32(18, 21, 21, 100);

    void Awake()
    {
        thisBtn = GetComponent<UIButton>();
        if (thisBtn.transform.parent.GetComponent<UISprite>() != null)
        {
            parentUISprite = thisBtn.transform.parent.GetComponent<UISprite>();
        }
        thisUISprite = GetComponent<UISprite>();
        thisParticle = GetComponentInChildren<ParticleSystem>();
        UICenterOnClick center = gameObject.AddComponent<UICenterOnClick>();
    }

    void OnEnable()
    {
        OnDeselect();
        MapUI.OnShowLevelInfo += StopParticle;
        MapUI.OnShowLevelInfo += SetLevelDescScreenTrue;
        MapUI.OnHideLevelInfo += OnDeselect;
        // The button whose level title was chosen last gets a CenterOnStart so the map opens on
        // it.
        if (levelData.lvlTitleTxt == GameState.playerStats.LastLevelSelected)
        {
            CenterOnStart center = gameObject.AddComponent<CenterOnStart>();
        }
    }

    void OnDisable()
    {
        MapUI.OnShowLevelInfo -= StopParticle;
        MapUI.OnShowLevelInfo -= SetLevelDescScreenTrue;
        MapUI.OnHideLevelInfo -= OnDeselect;
    }

    void Start()
    {
        OnDeselect();
    }

    void SetLevelDescScreenTrue()
    {
        levelDescScreenIsUp = true;
    }

    public void StopParticle()
    {
        if (thisBtn != null && thisParticle != null)
        {
            thisParticle.Stop();
        }
    }

    /// <summary>
    /// Loops while the parent sprite is below 0.9 alpha, and after each frame also waits while a
    /// level description is open.
    /// </summary>
    IEnumerator WaitForAlpha()
    {
        while (parentUISprite.alpha < .9f)
        {
            yield return null;

            while (levelDescScreenIsUp)
            {
                yield return null;
            }
        }
        thisParticle.Play();
    }
    public void StartParticle()
    {
        StopParticle();
        if (thisParticle != null)
        {
            // Without a parent sprite there is no fade to wait for, so the particle plays at once.
            if (parentUISprite != null)
            {
                StartCoroutine(WaitForAlpha());
            }
            else
            {
                thisParticle.Play();
            }
        }
        else
        {
            Debug.Log(thisBtn + " has no particle");
        }
    }

    public void OnDeselect()
    {
        levelDescScreenIsUp = false;
        if (!GameState.playerStats.LevelsBeaten.Contains(levelData.sceneToLoad))
        {
            // Only stage numbers 1 to 4 set a color; any other stage keeps the button's existing
            // default color.
            switch (levelData.stageNumber)
            {
                case 1:
                    thisBtn.defaultColor = new Color32(88, 157, 148, 200);
                    break;
                case 2:
                    thisBtn.defaultColor = new Color32(34, 50, 104, 200);
                    break;
                case 3:
                    thisBtn.defaultColor = new Color32(40, 4, 68, 200);
                    break;
                case 4:
                    thisBtn.defaultColor = new Color32(112, 8, 65, 200);
                    break;
            }

            StartParticle();
        }
        else
        {
            thisBtn.defaultColor = offColor;
            StopParticle();
        }
    }

    void Update()
    {
        // While a TweenColor is present, a beaten level's sprite is forced back to offColor every
        // frame.
        if (GetComponent<TweenColor>() != null && thisUISprite.color != offColor && GameState.playerStats.LevelsBeaten.Contains(levelData.sceneToLoad))
        {
            thisUISprite.color = offColor;
        }
        // Debug-only key that plays the color tween.
        if (Input.GetKeyDown(KeyCode.A) && GameState.playerStats.debugModeOn && GetComponent<TweenColor>() != null)
        {
            tweenColor = gameObject.GetComponent<TweenColor>();
            tweenColor.PlayForward();
        }
    }
}
