// Stands in for the Unity engine's UI Text: a plain replacement, not Unity's code; it holds its text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
