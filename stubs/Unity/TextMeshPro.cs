// Stand-in for TextMeshPro (TMPro): a text and an input field, holding their text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";

        public void Select()
        {
        }
    }
}
