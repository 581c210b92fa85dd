// Stand-in for TextMesh Pro (TMPro): a text component that keeps its text, rich-text tags and all.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";

        public void SetText(string sourceText) => this.text = sourceText;
    }
}
