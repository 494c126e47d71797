/*
 * Keeps one tab selected out of a list of GUITabButton components. At Awake every non-null button
 * is cleared, subscribed to a shared click handler, and then index 0 is selected. A click becomes
 * an index, and the selectedIndex setter passes a valid entry to SetSelectedButton. That method
 * clears the previous button, marks the new one and fires the optional change callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GUITabBar : MonoBehaviour {
    public delegate void ButtonSelectedChange();

    public List<GUITabButton> buttonGroups;

    private GUITabButton mSelectedButton;

    private ButtonSelectedChange mButtonSelectedChange;

    private int mSelectedIndex = -1;

    private void Awake() {
        for (int i = 0; i < buttonGroups.Count; i++) {
            if (buttonGroups[i] != null) {
                buttonGroups[i].selected = false;
                buttonGroups[i].onClick.AddListener(this.OnButtonClick);
            }
        }
        // The change callback fires for this first selection only if one was assigned before Awake
        // runs.
        this.selectedIndex = 0;
    }

    public ButtonSelectedChange buttonSelectedChange {
        get {
            return this.mButtonSelectedChange;
        }
        set {
            this.mButtonSelectedChange = value;
        }
    }

    public int selectedIndex {
        get {
            return this.mSelectedIndex;
        }
        set {
            // An out-of-range value or a null entry is still stored but leaves the current button
            // selected, so selectedIndex can read -1 while a tab stays highlighted.
            this.mSelectedIndex = value;
            if (this.mSelectedIndex >= this.buttonGroups.Count || this.mSelectedIndex < 0 || this.buttonGroups[this.mSelectedIndex] == null) {
                return;
            }
            this.SetSelectedButton(this.buttonGroups[this.mSelectedIndex]);
        }
    }

    private void OnButtonClick() {
        // The clicked tab is found through the EventSystem's selected object; IndexOf returns -1
        // when that object's GUITabButton is not in the list, and the setter then stores -1
        // without changing the selection.
        GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null) {
            this.selectedIndex = this.buttonGroups.IndexOf(currentSelectedGameObject.GetComponent<GUITabButton>());
        }
    }

    private void SetSelectedButton(GUITabButton button) {
        if (this.mSelectedButton != null) {
            this.mSelectedButton.selected = false;
        }
        // Selecting the button that is already current still clears and re-marks it, and the
        // callback still fires.
        this.mSelectedButton = button;
        this.mSelectedButton.selected = true;
        if (this.mButtonSelectedChange != null) {
            this.mButtonSelectedChange();
        }
    }
}
