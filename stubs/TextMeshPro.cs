// Replacement for TextMeshPro's UI text: it keeps the text that the scripts set.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
