// A stand-in for the parts of TextMesh Pro (TMPro) that the game's scripts and example/ call,
// written from those callers: the text is kept, nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
