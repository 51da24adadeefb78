// Stand-in for TextMesh Pro (TMPro): a UI text that keeps what the scripts write.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
