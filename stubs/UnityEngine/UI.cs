// Stand-in for the game engine's UI components (UnityEngine.UI): images, texts, buttons and input
// fields that keep what the scripts set; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class InputField : Behaviour
    {
        string _text = "";

        // The field's value-changed event, wired by the scene.
        public Action<string> onValueChanged;

        public string text
        {
            get { return _text; }
            set
            {
                bool changed = _text != value;
                _text = value;
                if (changed && onValueChanged != null) onValueChanged(value);
            }
        }
    }
}
