/*
 * Extends the Unity UI Button with a press animation and an optional click sound. Awake caches the
 * first child Text and the resting scale. Pointer down tweens the button to 0.9 of that scale over
 * 0.15 seconds, and pointer up tweens it back. A click plays a sound through a sound manager
 * shared by every button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GUIButton : Button
{
    [HideInInspector]
    public bool hasClickSound;

    protected static readonly float POINTER_DOWN_SCALE = 0.9f;
    protected static readonly float SCALE_DURATION = 0.15f;

    protected static readonly string CLICK_SOUND = "common_click";

    [HideInInspector]
    public bool hasScaleEffect = true;

    [HideInInspector]
    public string clickSoundName = CLICK_SOUND;

    protected Vector3 mScale;
    
    protected bool isPress = false;

    protected Text mText;

    protected object mData;

    /// <summary>
    /// Static and shared by all instances; while it is null, clicks stay silent even when
    /// hasClickSound is set.
    /// </summary>
    public static ISoundManager soundManager;

    public object data
    {
        get { return mData; }
        set { mData = value; }
    }

    public string Label
    {
        get
        {
            // Label reads as empty and ignores writes when Awake found no child Text.
            if (mText != null) return mText.text;
            return string.Empty;
        }
        set
        {
            if (mText != null) mText.text = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mText = GetComponentInChildren<Text>();
        // The resting scale is captured once, so a resting scale of (1,1,1) always shrinks to
        // (0.9,0.9,0.9).
        mScale = transform.localScale;
    }

    override public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // isPress keeps a repeated down from starting another shrink, so each shrink pairs with
        // one reset on up.
        if (hasScaleEffect && !isPress)
        {
            isPress = true;

            PlayEffect();

        }
    }

    override public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (hasScaleEffect && isPress)
        {
            isPress = false;
            ResetEffect();
        }
    }

    override public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (hasClickSound && soundManager != null)
        {
            soundManager.PlaySoundForGUI(clickSoundName, false, 0f, 0.3f);
        }
    }

    private void PlayEffect()
    {
        transform.DOScale(POINTER_DOWN_SCALE * mScale, SCALE_DURATION);
    }

    private void ResetEffect()
    {
        transform.DOScale(mScale, SCALE_DURATION);
    }

}
