// Stand-in for Unity's built-in components and assets (UnityEngine): sound, animation, camera,
// light, text mesh, sprites, rigidbody, particles and colliders. No device is driven: each keeps
// the values the scripts set, so the host can report them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>Raised for every sound started, with true for a one-shot (the host prints it).</summary>
        public static event Action<AudioSource, AudioClip, bool> Played;
        public void Play() => Played?.Invoke(this, clip, false);
        public void Stop() { }
        public void PlayOneShot(AudioClip c) => Played?.Invoke(this, c, true);
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked to play.</summary>
        public string state = "";
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (!go.destroyed && go.activeInHierarchy && go.CompareTag("MainCamera")) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        /// <summary>No physics: the body moves straight to the position.</summary>
        public void MovePosition(Vector3 p) => transform.position = p;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How often the particles were started.</summary>
        public int playCount { get; private set; }
        public EmissionModule emission => new EmissionModule(this);
        internal bool emissionEnabled = true;
        public void Play() => playCount++;

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }
}
