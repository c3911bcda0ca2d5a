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
        private string _text = "";

        public string text { get => _text; set => _text = value ?? ""; }

        public void Select()
        {
        }
    }
}
