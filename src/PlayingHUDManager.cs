/*
 * Refreshes the HUD every frame from player state. HP and barrier fuel become 0–1 bar fills, and
 * the fuel overlay switches to a warning color while fuel is below one barrier's cost. The boss HP
 * bar is found by tag in Awake and shown only in scenes whose name contains "Boss".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayingHUDManager : MonoBehaviour {

    public UIProgressBar hpBar;
    public UIProgressBar barrierBar;
    public UISprite barrierBarOverlay;
    Color barrierOverlayDefaultColor;
    public Color notEnoughFuelColor;
    public FlashFuelOverlay flash;
    UISlider bossHpCheckerBar;

    void Awake()
    {
        bossHpCheckerBar = GameObject.FindGameObjectWithTag("BossHPBar").GetComponent<UISlider>();
    }

	// Use this for initialization
	void Start () 
    {
        // Captured before any Update runs, so later frames can tell the warning color from the
        // original.
        barrierOverlayDefaultColor = barrierBarOverlay.color;
        if (!SceneManager.GetActiveScene().name.Contains("Boss"))
        {
            bossHpCheckerBar.gameObject.SetActive(false);
        }
        else
        {
            bossHpCheckerBar.gameObject.SetActive(true);
        }
	}

    public void FlashBar()
    {
        flash.StarFlashColors();
    }

	// Update is called once per frame
	void Update () 
    {
        // The cast forces float division. Integer division would give 0 until hp equals maxHp.
        hpBar.value = (float)GameState.playerStats.hp / GameState.playerStats.maxHp;
        barrierBar.value = TouchManager.barrierFuel / GameState.playerStats.maxBarrierFuel;

        if (TouchManager.barrierFuel < GameState.playerStats.barrierCost && 
            barrierBarOverlay.color == barrierOverlayDefaultColor)
        {
            barrierBarOverlay.color = notEnoughFuelColor;
        }

        // The original color comes back only once fuel covers the cost again and the bar is below
        // full.
        if (TouchManager.barrierFuel >= GameState.playerStats.barrierCost &&
            barrierBar.value < 1 &&
            barrierBarOverlay.color != barrierOverlayDefaultColor)
        {
            barrierBarOverlay.color = barrierOverlayDefaultColor;
        }
	}
}
