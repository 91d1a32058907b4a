// Stand-in for TextMeshPro (TMPro): a text label that keeps its text and draws nothing.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = string.Empty;
    }
}
