// Stand-ins for Unity's Camera, audio, particles and renderers: plain components that keep their values
// (the camera maps screen pixels to world units 1:1; sounds are printed). Written from the game's callers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Unity projects through the camera's size and projection; here the camera's position is
        /// only added, so screen (100, 50, 0) with the camera at (2, 3, -10) gives (102, 53, -10).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3(p.x + c.x, p.y + c.y, p.z + c.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3(p.x - c.x, p.y - c.y, p.z - c.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    /// <summary>A blank placeholder clip: only its name.</summary>
    public sealed class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() { Engine.Output("[music] " + (clip == null ? "none" : clip.name) + " " + volume.ToString("0.###")); }
        /// <summary>
        /// Stop does nothing in this stub, unlike Unity, which halts playback.
        /// </summary>
        public void Stop() { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
        {
            Engine.Output("[sound] " + (c == null ? "none" : c.name) + " " + volume.ToString("0.###"));
        }
    }

    public class Material : Object
    {
        public int renderQueue = 3000;
        public Material() { }
        /// <summary>
        /// Only renderQueue and name are copied, unlike Unity, which copies every material
        /// property.
        /// </summary>
        public Material(Material source) { if (source != null) { renderQueue = source.renderQueue; name = source.name; } }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        Material instance;
        public Material material
        {
            get { return instance ?? (instance = new Material(sharedMaterial)); }
            set { instance = value; }
        }
        public Material[] materials { get { return new[] { material }; } }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
        }

        /// <summary>Like Unity's modules: a handle whose setters write through to the system.</summary>
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startLifetime { get { return system.startLifetime; } set { system.startLifetime = value; } }
            public float startSpeedMultiplier { get { return system.startSpeedMultiplier; } set { system.startSpeedMultiplier = value; } }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public float radius { get { return system.shapeRadius; } set { system.shapeRadius = value; } }
        }

        public MinMaxCurve startLifetime = new MinMaxCurve(1f);
        public float startSpeedMultiplier = 1f, shapeRadius = 1f;
        public bool loop = true;
        public float duration = 5f;
        [SerializeField] bool playing;
        float endsAt;

        public MainModule main { get { return new MainModule { system = this }; } }
        public ShapeModule shape { get { return new ShapeModule { system = this }; } }
        // A system that doesn't loop stops by itself once its duration and its particles' lifetime have passed.
        public bool isPlaying { get { return playing && (loop || Time.time < endsAt); } }
        public void Play() { playing = true; endsAt = Time.time + duration + startLifetime.constant; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Both arguments are ignored in this stub; Unity also stops child systems and can clear
        /// particles.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { playing = false; }
    }
}
