// Stand-in for UnityEngine.UI (uGUI): Text and InputField (with their Graphic and Selectable bases) and CanvasUpdate; they keep their values, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { }

    public abstract class Graphic : UIBehaviour
    {
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Selectable : UIBehaviour
    {
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        public Text textComponent { get; set; }
        public int characterLimit { get; set; }

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        void SetText(string value)
        {
            value = value ?? "";
            // Newlines and tabs are kept here; Unity's InputField, single-line by default, strips
            // them from text it is given.
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = value;
        }
    }
}
