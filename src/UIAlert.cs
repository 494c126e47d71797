/*
 * Shows a reusable alert dialog with a title, a message and up to two buttons, then reports which
 * button closed it. Awake wires both buttons to OnAlertClose with the OK or CANCEL flag, keeps the
 * object across scene loads and hides it. Each Alert call refills the texts, stores the handler
 * and args, lays out the buttons and scales the dialog in.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIAlert : MonoBehaviour
{
    public delegate void CloseHandler(int flag, object args);

    /// <summary>
    /// OK and CANCEL are bit flags, so OK | CANCEL (3) asks for both buttons.
    /// </summary>
    public static int OK = 0x01;
    public static int CANCEL = 0x02;

    public RectTransform okButton;
    public RectTransform cancelButton;
    protected Text mOkButtonText;
    protected Text mCancelButtonText;
    public Text titleText;
    public Text contentText;
    public Image modelImage;
    protected bool mModel;
    protected string mOKLabel;
    protected string mCancelLabel;
    protected CloseHandler mCloseHandler;
    protected object mArgs;
    protected int mButtons = OK | CANCEL;

	void Awake()
	{
        okButton.GetComponent<Button>().onClick.AddListener(OnButtonOKClick);
        cancelButton.GetComponent<Button>().onClick.AddListener(OnButtonCancelClick);
        mOkButtonText = okButton.GetComponentInChildren<Text>();
        mCancelButtonText = cancelButton.GetComponentInChildren<Text>();
        DontDestroyOnLoad(this);
        GameUtility.SetActiveSelf(gameObject,false);
	}

    protected void OnButtonCancelClick()
    {
        OnAlertClose(CANCEL);
    }

    protected void OnButtonOKClick()
    {
        OnAlertClose(OK);
    }

    protected void Reset()
    {
        
    }

    public void SetLabels(string oklabel, string cancellabel)
    {
        mOKLabel = oklabel;
        mCancelLabel = cancellabel;
    }

    public void Alert(string msg, string title, int buttons, CloseHandler closeHandler, string okLabel = null, string cancelLabel = null, object args = null, bool model = true)
    {
        // A label passed to Alert wins over one set by SetLabels, which in turn wins over the
        // built-in default.
        mOkButtonText.text = okLabel ?? mOKLabel ?? "确定";
        mCancelButtonText.text = cancelLabel ?? mCancelLabel ?? "取消";
        titleText.text = title;
        contentText.text = msg;
        mCloseHandler = closeHandler;
        mArgs = args;
        mButtons = buttons;
        mModel = model;
        modelImage.enabled = model;
        // With buttons 3, both buttons show at x -100 and 100; with 1 or 2, the single button is
        // centered at x 0; with 0, no branch runs and the buttons keep their earlier visibility.
        if ((mButtons & OK) == OK && (mButtons & CANCEL) == CANCEL)
        {
            GameUtility.SetActiveSelf(okButton.gameObject, true);
            GameUtility.SetActiveSelf(cancelButton.gameObject, true);
            okButton.anchoredPosition = new Vector2(-100, okButton.anchoredPosition.y);
            cancelButton.anchoredPosition = new Vector2(100, cancelButton.anchoredPosition.y);
        }
        else if ((mButtons & OK) == OK)
        {
            GameUtility.SetActiveSelf(okButton.gameObject, true);
            GameUtility.SetActiveSelf(cancelButton.gameObject, false);	
            okButton.anchoredPosition = new Vector2(0, okButton.anchoredPosition.y);
        }
        else if ((mButtons & CANCEL) == CANCEL)
        {
            GameUtility.SetActiveSelf(okButton.gameObject, false);
            GameUtility.SetActiveSelf(cancelButton.gameObject, true);
            cancelButton.anchoredPosition = new Vector2(0, cancelButton.anchoredPosition.y);
        }

        GameUtility.SetActiveSelf(gameObject, true);
        // The dialog scales from zero to full size over 0.15 seconds with an OutBack ease of
        // overshoot 1.5.
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(Ease.OutBack, 1.5f);
    }

    protected void OnAlertClose(int buttonFlag)
    {
        // The dialog is hidden before the handler is called, so a handler that calls Alert again
        // leaves the new dialog visible.
        GameUtility.SetActiveSelf(gameObject, false);
        if(mCloseHandler!=null)
        {
            mCloseHandler(buttonFlag,mArgs);
        }
    }


}
