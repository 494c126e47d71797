/*
 * Drives UIAlert through three alerts on one host: a two-button modal one, a single-button
 * non-modal one after SetLabels, and one with a per-call OK label. Each one checks button layout,
 * labels and the modal image, and the first also steps frames to watch the pop-in scale. A shared
 * handler logs the flag, the args and the host's active state, so the final list shows that each
 * click hides the alert before its handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIAlertTests
{
    /// <summary>
    /// Builds the button while inactive so its Button and child Text exist before activation; the
    /// label lambda later reads that Text.
    /// </summary>
    static RectTransform NewButton(string name, Transform parent)
    {
        GameObject go = Host.Inactive(name, parent);
        go.AddComponent<Button>();
        Host.AddText(go.transform);
        go.SetActive(true);
        return (RectTransform)go.transform;
    }

    [Fact]
    public void AlertShowsPopsInAndHidesBeforeCallingTheHandler()
    {
        GameObject go = Host.Inactive("alert");
        UIAlert alert = go.AddComponent<UIAlert>();
        alert.okButton = NewButton("ok", go.transform);
        alert.cancelButton = NewButton("cancel", go.transform);
        alert.titleText = Host.AddText(go.transform);
        alert.contentText = Host.AddText(go.transform);
        alert.modelImage = new GameObject("modal").AddComponent<Image>();
        go.SetActive(true);
        // Activating the host alone leaves the alert hidden until Alert is called.
        Assert.False(go.activeSelf);
        List<string> closed = new List<string>();
        UIAlert.CloseHandler handler = delegate (int flag, object args) { closed.Add(flag + " " + args + " " + go.activeSelf); };
        Func<RectTransform, string> label = button => button.GetComponentInChildren<Text>().text;

        alert.Alert("msg", "title", UIAlert.OK | UIAlert.CANCEL, handler, args: 7);
        Assert.True(go.activeSelf && alert.modelImage.enabled && alert.cancelButton.gameObject.activeSelf);
        Assert.Equal(new[] { -100f, 100f, 0f }, new[] { alert.okButton.anchoredPosition.x, alert.cancelButton.anchoredPosition.x, go.transform.localScale.x });
        Assert.Equal(new[] { "title", "msg", "确定", "取消" }, new[] { alert.titleText.text, alert.contentText.text, label(alert.okButton), label(alert.cancelButton) });
        float most = 0;
        // Scale starts at 0, goes past 1 within these 12 frames, and then rests at exactly 1.
        for (int i = 0; i < 12; i++)
        {
            Host.Frames(1);
            most = Math.Max(most, go.transform.localScale.x);
        }
        Assert.True(most > 1);
        Assert.Equal(new Vector3(1, 1, 1), go.transform.localScale);
        alert.cancelButton.GetComponent<Button>().OnPointerClick(Host.Pointer());

        alert.SetLabels("Yes", "No");
        alert.Alert("msg", "title", UIAlert.OK, handler, model: false);
        Assert.False(alert.modelImage.enabled || alert.cancelButton.gameObject.activeSelf);
        Assert.Equal(0, alert.okButton.anchoredPosition.x);
        Assert.Equal("Yes", label(alert.okButton));
        alert.okButton.GetComponent<Button>().OnPointerClick(Host.Pointer());

        // The fifth argument replaces the OK label for this call only, while Cancel keeps "No"
        // from SetLabels.
        alert.Alert("msg", "title", UIAlert.OK | UIAlert.CANCEL, handler, "Sure");
        Assert.Equal(new[] { "Sure", "No" }, new[] { label(alert.okButton), label(alert.cancelButton) });
        // Cancel reports 2 with args 7, and OK reports 1 with null args, which prints as nothing;
        // the third alert is never closed.
        Assert.Equal(new[] { "2 7 False", "1  False" }, closed);
    }
}
