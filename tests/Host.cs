using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The controls share static state (EventSystem.current, the running tweens, the sound manager).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Does the engine's part: builds objects as a prefab is loaded, sends pointer events, steps frames.
static class Host
{
    // Inactive, so that fields are set before Awake, as the Inspector's are.
    public static GameObject Inactive(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        return go;
    }

    public static Text AddText(Transform parent)
    {
        Text text = new GameObject("text").AddComponent<Text>();
        text.transform.SetParent(parent);
        return text;
    }

    public static PointerEventData Pointer(float dx = 0, float dy = 0)
    {
        if (EventSystem.current == null)
        {
            new GameObject("events").AddComponent<EventSystem>();
        }
        return new PointerEventData(EventSystem.current) { delta = new Vector2(dx, dy) };
    }

    public static void Click(Button button)
    {
        button.OnPointerDown(Pointer());
        button.OnPointerUp(Pointer());
        button.OnPointerClick(Pointer());
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            DOTween.Update(1 / 60f);
        }
    }
}
