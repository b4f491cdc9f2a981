// Stand-in for the Unity engine: the UI components src/ uses (values are held, nothing is drawn).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            color = ((Graphic)source).color;
        }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        /// <summary>
        /// This stub's body is empty; Unity's Image sets the RectTransform's size to the sprite's
        /// native pixel size.
        /// </summary>
        public virtual void SetNativeSize() { }

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            var i = (Image)source;
            sprite = i.sprite; fill = i.fill;
        }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            text = ((Text)source).text;
        }
    }
}
