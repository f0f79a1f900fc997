// A plain stand-in for the Unity engine: the UI controls (UnityEngine.UI) and their click events
// (UnityEngine.Events). Nothing is drawn; the start clicks a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>The Image on the button's object.</summary>
        public Image image => GetComponent<Image>();
    }
}
