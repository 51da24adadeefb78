// Stand-in for TextMesh Pro (TMPro): a UI text that keeps what the scripts write.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public void SetText(string value) => text = value;
    }
}
