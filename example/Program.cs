// Does the engine's part for every control, on the Unity stand-in: builds a small scene in code,
// sends pointer events and drags, and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A new object starts active, so AddComponent runs the EventSystem's Awake at once, which sets
// EventSystem.current for the pointer data and for Selectable.OnPointerDown.
new GameObject("EventSystem").AddComponent<EventSystem>();
PointerEventData pointer = new PointerEventData(EventSystem.current);
// The manager is static and shared by every GUIButton; a click plays a sound only when both it and
// hasClickSound are set, as ButtonTests checks.
GUIButton.soundManager = new SoundManager();

GameObject buttonObject = Inactive("Button", null, true);
GUIButton button = buttonObject.AddComponent<GUIButton>();
button.hasClickSound = true;
// Activation runs Awake on the button and its label child, after hasClickSound is in place.
buttonObject.SetActive(true);
button.Label = "Start";
button.OnPointerDown(pointer);
Frames();
// With the default rest scale of 1, the press reads 0.9 and the release 1, the ratio ButtonTests
// checks on a scale of 2.
Console.WriteLine($"button '{button.Label}' pressed: scale {button.transform.localScale.x}");
button.OnPointerUp(pointer);
Frames();
Console.WriteLine($"button released: scale {button.transform.localScale.x}");
button.OnPointerClick(pointer);

List<GUITabButton> tabs = new List<GUITabButton>();
for (int i = 0; i < 3; i++)
{
    GameObject tabObject = Inactive("Tab" + i, null, true);
    // The Image and the label child give selection a sprite and a text colour to swap, as
    // TabBarKeepsOneTabSelected checks.
    tabObject.AddComponent<Image>();
    tabs.Add(tabObject.AddComponent<GUITabButton>());
    tabs[i].contentPanel = new GameObject("Content" + i);
    tabObject.SetActive(true);
}
GameObject barObject = Inactive("TabBar", null, false);
GUITabBar bar = barObject.AddComponent<GUITabBar>();
bar.buttonGroups = tabs;
// Waking the bar leaves tab 0 selected and only Content0 active.
barObject.SetActive(true);
tabs[1].OnPointerDown(pointer);
tabs[1].OnPointerUp(pointer);
// Down, up and click is the full sequence Host.Click sends; afterwards only Content1 is active.
tabs[1].OnPointerClick(pointer);
Console.WriteLine($"tab {bar.selectedIndex} selected; shown: {string.Join(",", tabs.Where(t => t.contentPanel.activeSelf).Select(t => t.contentPanel.name))}");

GameObject panel = new GameObject("Panel");
panel.AddComponent<Panel>();
GUICloseButton close = new GameObject("Close").AddComponent<GUICloseButton>();
close.targetPanel = panel;
// Panel implements IBaseUI and its CloseUI hides the object, so the print reports True.
close.OnPointerClick(pointer);
Console.WriteLine($"close clicked: panel closed {!panel.activeSelf}");

GameObject alertObject = Inactive("Alert", null, false);
UIAlert alert = alertObject.AddComponent<UIAlert>();
alert.okButton = (RectTransform)Inactive("OK", alertObject.transform, true).transform;
alert.cancelButton = (RectTransform)Inactive("Cancel", alertObject.transform, true).transform;
alert.okButton.gameObject.AddComponent<Button>();
alert.cancelButton.gameObject.AddComponent<Button>();
alert.titleText = alertObject.AddComponent<Text>();
alert.contentText = new GameObject("Message").AddComponent<Text>();
alert.modelImage = alertObject.AddComponent<Image>();
alertObject.SetActive(true);
// The two flags are combined with a bitwise or, and args is passed by name.
alert.Alert("Quit the game?", "Quit", UIAlert.OK | UIAlert.CANCEL, (flag, args) => Console.WriteLine($"alert closed: flag {flag}, args {args}"), args: "quit");
Frames();
Console.WriteLine($"alert shown: scale {alertObject.transform.localScale.x}");
alert.okButton.GetComponent<Button>().OnPointerClick(pointer);

// Horizontal items move to later indices on a negative x drag and vertical ones on a positive y
// drag, as in DataGridTests.
DragGrid<GUIHorizontalDataGrid>(new Vector2(300, 60), new Vector2(-40, 0));
DragGrid<GUIVerticalDataGrid>(new Vector2(60, 300), new Vector2(0, 40));

void Frames()
{
    // Twelve steps of 1/60 s advance every running tween by 0.2 s.
    for (int i = 0; i < 12; i++)
    {
        DOTween.Update(1 / 60f);
    }
}

// Inactive, so that fields are set before Awake, as a prefab's are; a child label if asked.
GameObject Inactive(string name, Transform parent, bool label)
{
    GameObject go = new GameObject(name);
    go.SetActive(false);
    go.transform.SetParent(parent);
    if (label)
    {
        new GameObject(name + "Label").AddComponent<Text>().transform.SetParent(go.transform);
    }
    return go;
}

// Fills a grid of 50 items, then drags it 30 times along and 30 times back.
void DragGrid<T>(Vector2 viewSize, Vector2 delta) where T : DataGrid, new()
{
    GameObject view = Inactive(typeof(T).Name, null, false);
    T grid = view.AddComponent<T>();
    grid.viewport = (RectTransform)view.transform;
    grid.viewport.sizeDelta = viewSize;
    grid.content = (RectTransform)new GameObject("Content").transform;
    grid.content.SetParent(grid.viewport);
    grid.totalCount = 50;
    List<RectTransform> views = new List<RectTransform>();
    // createItem runs only while the grid's pool is empty, so views ends up holding each item
    // object once.
    grid.createItem = () => (RectTransform)new GameObject("Item").transform;
    grid.renderItem = (item, index) =>
    {
        item.gameObject.name = index.ToString();
        // The size is set in renderItem, which the grid calls before it reads the item's size.
        item.sizeDelta = new Vector2(60, 60);
        if (!views.Contains(item))
        {
            views.Add(item);
        }
    };
    view.SetActive(true);
    grid.Refill();
    foreach (string step in new[] { "filled", "dragged along", "dragged back" })
    {
        if (step != "filled")
        {
            for (int i = 0; i < 30; i++)
            {
                grid.OnDrag(new PointerEventData(EventSystem.current) { delta = delta });
            }
            // Negating the delta makes the next pass drag back: 30 drags of 40 scroll 1200, short
            // of the 2700 end of 50 items of 60 in a 300 view, then 1200 back to the start.
            delta = new Vector2(-delta.x, -delta.y);
        }
        // Pooled views are inactive, so only live items print, sorted by the index each last
        // rendered.
        Console.WriteLine($"{view.name} {step}: items {string.Join(",", views.Where(v => v.gameObject.activeSelf).Select(v => int.Parse(v.gameObject.name)).Order())} shown");
    }
}

class SoundManager : ISoundManager
{
    public void PlaySoundForGUI(string soundName, bool loop, float delay, float volume)
    {
        Console.WriteLine($"sound played: {soundName}");
    }
}

class Panel : MonoBehaviour, IBaseUI
{
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
