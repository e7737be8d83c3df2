// Stands in for the Unity engine's UI, events, TextMeshPro and 2D lights: the state that the
// scripts set and the host shows.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity = 1;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public float fontSize;

        /// <summary>
        /// Each text's own material, so a keyword set on one leaves the others as they are.
        /// </summary>
        public UnityEngine.Material fontMaterial { get; } = new UnityEngine.Material();
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
