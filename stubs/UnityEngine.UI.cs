// Stand-in for the parts of Unity's UI (UnityEngine.UI) that src/ calls: components that hold what
// a screen would show. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        float fill = 1;
        public Sprite sprite;

        // Clamped to 0..1, as in Unity.
        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
