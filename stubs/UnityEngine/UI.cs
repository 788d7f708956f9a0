// Stand-in for Unity's UI (UnityEngine.UI): plain data the scripts read and write; nothing is drawn.
// A Button's onClick is invoked by Host.Click.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>0..1, clamped as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }

        /// <summary>Sizes the image to its sprite; there are no pixels here, so it does nothing.</summary>
        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>The button's picture: the Image on the same GameObject (as the editor wires it).</summary>
        public Image image => gameObject != null ? GetComponent<Image>() : null;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        /// <summary>
        /// Get-only here; Unity's Button also lets callers replace onClick.
        /// </summary>
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }
}
