// Stand-in for the Unity engine: Camera (orthographic screen mapping), SpriteRenderer, audio and the
// plain assets (Sprite, AudioClip, TextAsset). Nothing is drawn or played; values are held.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// Defaults to 800 by 600 and can be set here, whereas in Unity pixelWidth and pixelHeight
        /// are read-only and come from the screen and the viewport rect.
        /// </summary>
        public int pixelWidth { get; set; } = 800;
        public int pixelHeight { get; set; } = 600;

        // Active, enabled scene cameras in creation order; main is the first tagged "MainCamera".
        public static Camera[] allCameras =>
            Engine.components.OfType<Camera>().Where(c => Engine.ActiveAndEnabled(c)).ToArray();
        public static int allCamerasCount => allCameras.Length;
        public static Camera main => allCameras.FirstOrDefault(c => c.go.tag == "MainCamera");

        // Screen centre = camera position; one screen pixel = 2 * orthographicSize / pixelHeight.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            float k = 2 * orthographicSize / pixelHeight;
            return new Vector3(p.x + (position.x - pixelWidth / 2f) * k, p.y + (position.y - pixelHeight / 2f) * k, p.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var w = ScreenToWorldPoint(position);
            w.z = transform.position.z;
            return new Ray(w, Vector3.forward);
        }

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            var c = (Camera)source;
            orthographicSize = c.orthographicSize;
            pixelWidth = c.pixelWidth; pixelHeight = c.pixelHeight;
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        internal override void CopyFrom(Component source) => sprite = ((SpriteRenderer)source).sprite;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; set; }
        /// <summary>
        /// Once set, isPlaying stays true here, whereas in Unity it goes back to false when
        /// playback ends or is stopped.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            clip = ((AudioSource)source).clip;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
        public override string ToString() => content;
    }
}
