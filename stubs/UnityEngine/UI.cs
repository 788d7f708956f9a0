// Stand-in for Unity's UI (UnityEngine.UI): plain data the scripts read and write; nothing is drawn.
// A Button's onClick is invoked by Host.Click (or by a test/player calling onClick.Invoke()).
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
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        float fill = 1f;

        public Sprite sprite { get; set; }
        public Type type { get; set; } = Type.Simple;

        /// <summary>0..1, clamped as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }

        /// <summary>Sizes the image to its sprite; there are no pixels here, so it only counts the calls.</summary>
        public int nativeSizeCalls { get; private set; }
        public void SetNativeSize() { nativeSizeCalls++; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : Behaviour
    {
        Image image_;

        public bool interactable { get; set; } = true;

        /// <summary>The button's picture: the one set, else the Image on the same GameObject (as the editor wires it).</summary>
        public Image image
        {
            get => image_ ?? (gameObject != null ? GetComponent<Image>() : null);
            set => image_ = value;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
