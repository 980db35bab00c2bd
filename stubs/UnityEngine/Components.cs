// Unity engine stand-in: renderers, particles, legacy animation, audio (recorded and printed, no sound device),
// the camera (screen points pass through) and 2D raycasts (the deepest active object whose 1x1 box
// holds the point).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer, IPlaceholderArt
    {
        public Sprite sprite;
        public Color color = Color.white;
        void IPlaceholderArt.FillArt() { if (sprite == null) sprite = new Sprite { name = gameObject.name }; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public void Play() { }
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool Play() { return true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip that was played, in order: what a test or the host reads.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public bool loop;
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip c)
        {
            if (c == null) return;
            played.Add(c.name);
            Console.WriteLine("audio: " + c.name);
        }
        /// <summary>
        /// Only prints; Unity halts playback.
        /// </summary>
        public void Stop() { if (clip != null) Console.WriteLine("audio: stop " + clip.name); }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera") ?? GameObject.Find("Main Camera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Returns the point unchanged; Unity projects a screen point through the camera into world
        /// space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Collider2D : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
        /// <summary>
        /// Ignores direction and distance and needs no collider: it picks the deepest active object
        /// within 0.5 of origin. Unity instead casts along the direction and hits colliders only.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            GameObject best = null;
            int bestDepth = -1;
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (!g.activeInHierarchy || (layerMask != -1 && ((1 << g.layer) & layerMask) == 0)) continue;
                Vector3 p = g.transform.position;
                if (System.Math.Abs(p.x - origin.x) > 0.5f || System.Math.Abs(p.y - origin.y) > 0.5f) continue;
                int depth = 0;
                for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
                if (depth >= bestDepth) { best = g; bestDepth = depth; }
            }
            if (best == null) return new RaycastHit2D();
            Collider2D c = best.GetComponents<Collider2D>().FirstOrDefault() ?? new Collider2D { gameObject = best };
            return new RaycastHit2D { collider = c, transform = best.transform };
        }
    }
}
