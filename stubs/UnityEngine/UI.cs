// Part of the stand-in for the Unity engine: the uGUI widgets the scripts use (Text, Image, Button), as plain state.
// Nothing is drawn; the host and tests read the values.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        float fill = 1f;
        /// Fraction shown, clamped to 0..1 as in Unity (1 = full).
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    /// Buttons are pressed by the host sending the named method to their object (SendMessage); no onClick here.
    public class Button : MonoBehaviour { }
}
