/*
 * Shows a short combo message on the attached label whenever one of the static Excitement events
 * fires, and stays subscribed to them only while the object is enabled. Each handler sets the text
 * and tint and then restarts all three tweens. The position tween plays forward for a combo gain
 * and in reverse for a combo end.
 */
using UnityEngine;
public class ComboAnnounceController : MonoBehaviour
{

    private TweenAlpha disappearAlphaTween;
    private TweenAlpha appearAlphaTween;
    private TweenPosition posTween;
    private UILabel comboText;

    public Color good;
    public Color bad;

    void Awake()
    {
        // A TweenAlpha with a positive delay is taken as the fade-out and one with zero delay as
        // the fade-in; if several share a kind, the last one found wins.
        foreach(TweenAlpha tween in GetComponents<TweenAlpha>())
        {
            if (tween.delay > 0)
                disappearAlphaTween = tween;
            if (tween.delay == 0)
                appearAlphaTween = tween;
        }
        posTween = GetComponent<TweenPosition>();
        comboText = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        Excitement.theExcitementEvent += ComboUp;
        Excitement.theEndExcitementEvent += ComboEnd;
        Excitement.maxExcitementEvent += ComboMax;
    }
    void OnDisable()
    {
        Excitement.theExcitementEvent -= ComboUp;
        Excitement.theEndExcitementEvent -= ComboEnd;
        Excitement.maxExcitementEvent -= ComboMax;
    }

    void TweenReset()
    {
        disappearAlphaTween.ResetToBeginning();
        appearAlphaTween.ResetToBeginning();
        posTween.ResetToBeginning();
    }

    void PlayUp()
    {
        TweenReset();
        appearAlphaTween.PlayForward();
        disappearAlphaTween.PlayForward();
        posTween.tweenFactor = 0;
        posTween.PlayForward();
    }
    void PlayDown()
    {
        TweenReset();
        appearAlphaTween.PlayForward();
        disappearAlphaTween.PlayForward();
        // Starting at factor 1 and playing in reverse moves the label along the opposite path from
        // PlayUp.
        posTween.tweenFactor = 1;
        posTween.PlayReverse();
    }

    void ComboUp()
    {
        comboText.text = "Combo Up";
        // Only RGB comes from the tint; the current alpha is kept so the alpha tweens stay in
        // control of visibility.
        comboText.color = new Color(good.r, good.g, good.b, comboText.color.a);
        PlayUp();
    }
    void ComboMax()
    {
        comboText.text = "Combo MAX";
        comboText.color = new Color(good.r, good.g, good.b, comboText.color.a);
        PlayUp();
    }
    void ComboEnd()
    {
        comboText.text = "Combo Ended";
        comboText.color = new Color(bad.r, bad.g, bad.b, comboText.color.a);
        PlayDown();
    }
}
