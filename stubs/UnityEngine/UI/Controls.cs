// Engine stand-in (UnityEngine.UI): the UI components as the scripts use them: graphics that hold their
// colour, text, sprite or texture, and controls whose events the host can fire (Button.onClick,
// Toggle.isOn, InputField.text). Nothing is drawn; a text's preferred size is estimated from its length.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        static Material sDefaultMaterial;
        Material mMaterial;

        public virtual Color color { get; set; } = Color.white;

        // Without a material of its own a graphic uses the default UI material, shared by all.
        public virtual Material material
        {
            get { return mMaterial ?? (sDefaultMaterial ?? (sDefaultMaterial = new Material(Shader.Find("UI/Default")))); }
            set { mMaterial = value; }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string mText = "";

        public virtual string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public float lineSpacing { get; set; } = 1f;

        int LongestLine
        {
            get
            {
                int longest = 0;
                foreach (string line in mText.Split('\n'))
                {
                    int w = 0;
                    foreach (char c in line) w += c > 0x2E80 ? 2 : 1;
                    if (w > longest) longest = w;
                }
                return longest;
            }
        }

        /// <summary>
        /// Each character above 0x2E80 counts 2 and any other counts 1, so "ab" at fontSize 14 is 2
        /// × 14 × 0.5 = 14 wide. Unity measures the glyphs with the font instead.
        /// </summary>
        public float preferredWidth { get { return LongestLine * fontSize * 0.5f; } }
        public float preferredHeight { get { return mText.Split('\n').Length * fontSize * lineSpacing; } }
        public float flexibleWidth { get { return -1f; } }
    }

    public class Image : MaskableGraphic
    {
        float mFillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

        public override void SetNativeSize()
        {
            // Uses the sprite's pixel rectangle as it is, where Unity divides it by the pixels per
            // unit.
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic { }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        /// <summary>
        /// Unlike Unity, no CanvasGroup is consulted here.
        /// </summary>
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // What a click does: the listeners run when the button can be pressed.
        public void Press()
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour { }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool mIsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }

        public bool isOn
        {
            get { return mIsOn; }
            set
            {
                if (mIsOn == value) return;
                mIsOn = value;
                // Turns the graphic on or off, where Unity fades its alpha and leaves it enabled.
                if (graphic != null) graphic.enabled = value;
                onValueChanged.Invoke(value);
            }
        }

        public void Press()
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string mText = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }

        public string text
        {
            get { return mText; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == mText) return;
                mText = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        // What typing does: the text changes, then editing ends.
        public void Type(string value)
        {
            text = value;
            onEndEdit.Invoke(mText);
        }
    }
}
