/*
 * Extends the UI Button with a selected state that swaps the image sprite, recolors the child Text
 * and shows or hides a content panel. The normal sprite and color are captured in Awake, so until
 * then the setter only records the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUITabButton : Button {

    public GameObject contentPanel;

    public Sprite selectedSprite;

    public Color selectedColor;

    private Sprite mNormalSprite;
    
    private Color mNormalColor;

    Text mText;

    private bool awakeInit = false;

    private bool mSelected = true;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        mNormalSprite = image.sprite;
        mText = GetComponentInChildren<Text>();
        if (mText != null)
        {
            mNormalColor = mText.color;
        }
        // 注意 newbutton 第一次必然发生 select 变成 normal
        awakeInit = true;
        // mSelected starts true, so only a false flag recorded before or at Awake is applied here;
        // a true flag leaves the captured normal look and the panel as they are.
        if (mSelected != true) selected = mSelected;
    }

    public bool selected
    {
        get
        {
            return mSelected;
        }
        set
        {
            mSelected = value;
            if (awakeInit)
            {
                if (selectedSprite != null)
                {
                    if (mSelected) this.image.sprite = selectedSprite;
                    else this.image.sprite = mNormalSprite;
                }
                if (mText != null)
                {
                    if (mSelected) mText.color  = selectedColor;
                    else mText.color  = mNormalColor;
                }
                if(contentPanel != null) GameUtility.SetActiveSelf(contentPanel, mSelected);
            }
        }
    }
}
