// Stand-in for the Unity engine: the UI components (UnityEngine.UI), UnityEvent
// (UnityEngine.Events) and the event system (UnityEngine.EventSystems). Nothing is drawn; a
// button's onClick runs its inspector-set calls, then its listeners, when invoked.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal readonly List<UnityAction> mListeners = new List<UnityAction>();

        /// <summary>A call set in the inspector (Serialization.cs): the target's method by name, given the argument when there is one.</summary>
        [System.Serializable]
        internal class PersistentCall
        {
            public MonoBehaviour target;
            public string method;
            public GameObject argument;
        }

        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void RemoveAllListeners() { mListeners.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { mListeners.Add(call); }
        public void RemoveListener(UnityAction call) { mListeners.Remove(call); }

        public void Invoke()
        {
            foreach (PersistentCall c in persistentCalls) UnityStandIn.Engine.CallByName(c.target, c.method, c.argument);
            foreach (UnityAction a in mListeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
        public Image image { get; set; }
    }

    public class Button : Selectable
    {
        /// <summary>Serializable as in Unity, so a copied button has a click event of its own.</summary>
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public RectTransform content { get; set; }
        public MovementType movementType { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem sCurrent;

        public static EventSystem current { get { return sCurrent ? sCurrent : null; } set { sCurrent = value; } }

        public GameObject currentSelectedGameObject { get; set; }

        void OnEnable() { if (!sCurrent) sCurrent = this; }

        /// <summary>No pointer here, so it is never over an object.</summary>
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult { }
}

namespace UnityEngine.Networking
{
    /// <summary>Named by `using` lines only; nothing of it is called.</summary>
    public class UnityWebRequest { }
}
