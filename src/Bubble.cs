/*
 * Shows the bubble shield from a static countdown that any caller can start with StartBubble. Each
 * frame, Update fades the sprite in the last second, counts down, and plays the end sound once
 * when the shield runs out.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

  private tk2dSprite thisSprite;
  public static float maxTimer = 4.0f;
  public static float bubbleTimer;
  private Color defaultColor;
  private bool bubbleEnabled;

  void Awake () {
    thisSprite = GetComponent<tk2dSprite> ();
    defaultColor = thisSprite.color;
  }

  public static void StartBubble () {
    // Powerup effectiveness extends the base time; 0.5 turns 4 seconds into 6.
    bubbleTimer = maxTimer + (maxTimer * GameState.playerStats.powerupEffectiveness);
  }

  void Update () {
    // Flicker Transparency as it dies out.
    if (bubbleTimer <= 1.0f) {
      // Alpha equals the seconds left, so 0.5 seconds gives half transparency and the sprite is
      // fully clear at or below 0.
      thisSprite.color = new Color (defaultColor.r, defaultColor.g, defaultColor.b, bubbleTimer);
    } else if (bubbleTimer > 1.0f && thisSprite.color != defaultColor) {
      thisSprite.color = defaultColor;
    }
    bubbleTimer -= Time.deltaTime;
    // Play a sound when the bubble shield runs out
    if (bubbleTimer <= 0.0f) {
      // The flag makes the end sound play once for each expiry rather than on every frame below
      // zero.
      if (bubbleEnabled) {
        bubbleEnabled = false;
        SFXHelper.PlaySFX (SFX.instance.bubbleEnd, 0.4f);
      }	
    } else if (!bubbleEnabled) {
      bubbleEnabled = true;
    }
  }
}
