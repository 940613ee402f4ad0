// Part of the stand-in for the Unity engine: the uGUI widgets the scripts use (Text, Image, Button), as plain state.
// Nothing is drawn; the host and tests read the values.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        /// Fraction shown, clamped to 0..1 as in Unity (1 = full).
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// Buttons are pressed by the host sending the named method to their object (SendMessage); no onClick here.
    public class Button : Selectable { }
}
