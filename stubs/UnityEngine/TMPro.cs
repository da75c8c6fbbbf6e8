// Stand-in for Unity's TextMesh Pro (not its code): a text component.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text { get; set; } = "";
    }
}
