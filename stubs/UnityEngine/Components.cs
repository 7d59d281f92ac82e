// Stand-in for the Unity engine's built-in components (Camera, AudioSource, Animation, Collider2D,
// SpriteRenderer) and assets (AudioClip, AnimationClip, Sprite): called members only.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic; its aspect follows the Screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first active camera.
        /// </summary>
        public static Camera main
        {
            get { return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                center.y + (position.y / Screen.height * 2 - 1) * orthographicSize, center.z + position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prints each sound it plays or stops with the dspTime.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Device(FormattableString.Invariant($"sound {name} plays {clip?.name} at {AudioSettings.dspTime:0.000}"));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Host.Device(FormattableString.Invariant($"sound {name} stops at {AudioSettings.dspTime:0.000}"));
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public float speed = 1, time, length;
    }

    public enum PlayMode { StopAll }

    /// <summary>
    /// One clip with one state, whatever name it is asked by; Play prints how it runs.
    /// </summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        AnimationState state;

        public AnimationState this[string name]
        {
            get { return state ?? (state = new AnimationState { length = clip.length }); }
        }

        public void Play(PlayMode mode)
        {
            AnimationState played = this[clip.name];
            Host.Device(FormattableString.Invariant($"animation {clip.name} plays at speed {played.speed} from {played.time:0.00}"));
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 center = transform.position;
            return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
