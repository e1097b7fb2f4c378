// Stand-in for TextMesh Pro's TextMeshPro component and TMP_FontAsset (namespace TMPro). The game
// itself declares the other TMPro types it names. The component keeps its text and colour; there
// is no drawing.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public class TextMeshPro : MonoBehaviour
    {
        [SerializeField] string m_text = "";
        [SerializeField] Color m_fontColor = Color.white;

        public string text { get { return m_text; } set { m_text = value ?? ""; } }
        public Color color { get { return m_fontColor; } set { m_fontColor = value; } }
    }
}
