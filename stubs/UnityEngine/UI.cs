// Stand-in for UnityEngine.Events and UnityEngine.UI: events with the calls a prefab saves and runtime
// listeners, and UI components that keep their state (text, sprite, toggle value, spacing, ratio);
// nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Holds the calls that a prefab file saves (component and method); Instantiate points them at the copy.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<(MonoBehaviour target, string method)> calls = new List<(MonoBehaviour, string)>();

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method) in calls)
                copy.calls.Add((map.TryGetValue(target, out Object mapped) ? (MonoBehaviour)mapped : target, method));
            return copy;
        }

        /// <summary>Saved calls first, then the listeners added in code, as the engine orders them.</summary>
        protected void InvokeCalls(params object[] args)
        {
            foreach (var (target, method) in calls.ToArray()) if (target) Engine.Send(target, method, args);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            InvokeCalls();
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokeCalls(arg0);
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>A new isOn raises onValueChanged; setting the same value raises nothing.</summary>
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio = 1;
    }
}
