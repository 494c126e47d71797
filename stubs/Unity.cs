// A plain stand-in for the Unity engine and its UI, not the engine: only the members that src/, the
// example and the tests call. The host builds objects in code and sends pointer events by hand.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        // No scene is ever loaded here, so there is nothing to survive.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        private readonly List<Component> mComponents = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            mComponents.Add(transform);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is ever invoked; Unity would also run OnEnable or OnDisable here, and
            // later Start and Update.
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return mComponents.Find(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            // Inactive children are searched too, unlike Unity's GetComponentInChildren, which
            // skips them unless asked to include them.
            for (int i = 0; found == null && i < transform.childCount; i++) found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }

        // Awake runs once per component, when its object is first active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in mComponents.ToArray())
            {
                if (c.mAwoken) continue;
                c.mAwoken = true;
                c.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            }
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Wake();
        }
    }

    public class Component : Object
    {
        internal bool mAwoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        private readonly List<Transform> mChildren = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.mChildren.Remove(this);
            parent = newParent;
            newParent?.mChildren.Add(this);
            gameObject.Wake();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public static class Debug
    {
        /// <summary>
        /// Goes to standard error, not to Unity's Console window.
        /// </summary>
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction mListeners;
        public void AddListener(UnityAction call) { mListeners += call; }
        public void Invoke() { mListeners?.Invoke(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; set; }
        protected override void Awake() { current = this; }
    }

    public class PointerEventData
    {
        public Vector2 delta;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public Image image { get { return GetComponent<Image>(); } }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            EventSystem.current.currentSelectedGameObject = gameObject;
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// Invokes onClick on every call; Unity's Button first requires the left button and an
        /// active, interactable control.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }

    public class Text : UIBehaviour
    {
        public string text;
        public Color color;
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
    }

    public static class LayoutUtility
    {
        /// <summary>
        /// Preferred sizes are just sizeDelta here; Unity asks the object's layout elements.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) { return rect.sizeDelta.x; }
        public static float GetPreferredHeight(RectTransform rect) { return rect.sizeDelta.y; }
    }
}
