// Stand-in for Unity's UI components (UnityEngine.UI: Text, Slider, Image, Scrollbar) and the
// UnityEvent that a Scrollbar fires. Unity cannot run here; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        private float m_value;
        /// <summary>
        /// Unity's Slider clamps to its minValue..maxValue and fires onValueChanged on a change;
        /// this one always clamps to 0..1 and fires nothing.
        /// </summary>
        public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
    }

    public class Image : MonoBehaviour
    {
        private float m_fillAmount = 1f;
        public Sprite sprite;
        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
    }

    public class Scrollbar : MonoBehaviour
    {
        public class ScrollEvent : UnityEvent<float> { }

        private float m_value;
        public ScrollEvent onValueChanged = new ScrollEvent();

        /// <summary>A change of value fires onValueChanged.</summary>
        public float value
        {
            get { return m_value; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped != m_value)
                {
                    m_value = clamped;
                    onValueChanged.Invoke(m_value);
                }
            }
        }
    }
}
