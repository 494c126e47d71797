/*
 * Xunit tests for GUIButton, GUICloseButton and the tab bar, driving each control with the pointer
 * calls and frame steps Host makes in the engine's place. Sounds records every PlaySoundForGUI
 * call as one text entry and Panel counts CloseUI calls, so each check compares a string or a
 * count. The controls read static state, the sound manager and the running tweens, so these tests
 * rely on Host turning off parallel runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonTests
{
    class Sounds : ISoundManager
    {
        public string played = "";

        public void PlaySoundForGUI(string soundName, bool loop, float delay, float volume)
        {
            played += soundName + " " + loop + " " + delay + " " + volume + ";";
        }
    }

    class Panel : MonoBehaviour, IBaseUI
    {
        public int closed;

        public void CloseUI()
        {
            closed++;
        }
    }

    static GUIButton NewButton(Vector3 scale)
    {
        // Scale and label child are in place before SetActive runs the button's Awake.
        GameObject go = Host.Inactive("button");
        go.transform.localScale = scale;
        Host.AddText(go.transform);
        GUIButton button = go.AddComponent<GUIButton>();
        go.SetActive(true);
        return button;
    }

    [Fact]
    public void PressShrinksOnceAndReleaseRestoresTheRestScale()
    {
        GUIButton button = NewButton(new Vector3(2, 2, 2));
        button.OnPointerDown(Host.Pointer());
        Host.Frames(5);
        // A second press must not compound: the scale ends at 0.9 × 2 = 1.8, not 0.81 × 2 = 1.62.
        button.OnPointerDown(Host.Pointer());
        Host.Frames(5);
        Assert.Equal(0.9f * new Vector3(2, 2, 2), button.transform.localScale);
        button.OnPointerUp(Host.Pointer());
        Host.Frames(10);
        Assert.Equal(new Vector3(2, 2, 2), button.transform.localScale);

        // Without the scale effect a press leaves the rest scale alone.
        button.hasScaleEffect = false;
        button.OnPointerDown(Host.Pointer());
        Host.Frames(10);
        Assert.Equal(new Vector3(2, 2, 2), button.transform.localScale);
    }

    [Fact]
    public void ClickPlaysTheSoundOnlyWithSoundAndManagerAndLabelIsTheChildText()
    {
        GUIButton button = NewButton(new Vector3(1, 1, 1));
        Sounds sounds = new Sounds();
        button.Label = "Go";
        Assert.Equal("Go", button.GetComponentInChildren<Text>().text);
        Assert.Equal("Go", button.Label);

        // Four clicks: no manager, manager without hasClickSound, both, then manager cleared; only
        // the third may play, and the last must not throw.
        Host.Click(button);
        GUIButton.soundManager = sounds;
        Host.Click(button);
        button.hasClickSound = true;
        Host.Click(button);
        GUIButton.soundManager = null;
        Host.Click(button);
        Assert.Equal("common_click False 0 0.3;", sounds.played);
    }

    [Fact]
    public void CloseButtonClosesThePanelOnceOneIsThere()
    {
        GUICloseButton close = new GameObject("close").AddComponent<GUICloseButton>();
        // A click with no panel, then with a panel lacking IBaseUI, must neither throw nor count.
        close.OnPointerClick(Host.Pointer());
        close.targetPanel = new GameObject("panel");
        close.OnPointerClick(Host.Pointer());
        Panel panel = close.targetPanel.AddComponent<Panel>();
        close.OnPointerClick(Host.Pointer());
        close.OnPointerClick(Host.Pointer());
        Assert.Equal(2, panel.closed);
    }

    [Fact]
    public void TabBarKeepsOneTabSelected()
    {
        Sprite normal = new Sprite(), selected = new Sprite();
        // default(Color) is all zeros, the colour an untouched Text has.
        Color normalColor = default(Color), selectedColor = new Color(1, 0, 0, 1);
        List<GUITabButton> tabs = new List<GUITabButton>();
        for (int i = 0; i < 3; i++)
        {
            GameObject go = Host.Inactive("tab" + i);
            go.AddComponent<Image>().sprite = normal;
            Host.AddText(go.transform);
            GUITabButton tab = go.AddComponent<GUITabButton>();
            tab.contentPanel = new GameObject("content" + i);
            tab.selectedSprite = selected;
            tab.selectedColor = selectedColor;
            go.SetActive(true);
            tabs.Add(tab);
        }
        GameObject barObject = Host.Inactive("bar");
        GUITabBar bar = barObject.AddComponent<GUITabBar>();
        bar.buttonGroups = tabs;
        barObject.SetActive(true);
        int changes = 0;
        // Hooked after the bar woke, so the initial selection of tab 0 is not counted.
        bar.buttonSelectedChange = delegate { changes++; };

        void AssertSelected(int index)
        {
            for (int i = 0; i < tabs.Count; i++)
            {
                Assert.Equal(i == index, tabs[i].selected);
                Assert.Same(i == index ? selected : normal, tabs[i].image.sprite);
                Assert.Equal(i == index ? selectedColor : normalColor, tabs[i].GetComponentInChildren<Text>().color);
                Assert.Equal(i == index, tabs[i].contentPanel.activeSelf);
            }
        }

        AssertSelected(0);
        Host.Click(tabs[2]);
        AssertSelected(2);
        Assert.Equal(1, changes);
        // Index 3 is past the last of three tabs, so the selection and the count stay as they
        // were.
        bar.selectedIndex = 3;
        AssertSelected(2);
        Assert.Equal(1, changes);
    }
}
