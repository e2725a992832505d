// Stand-in for the Unity engine's components that the scripts use: raycasts against sphere and box
// colliders, audio, particles, Animation, Animator, NavMeshAgent, the UI and TextMeshPro. Nothing is
// drawn or heard: a sound, an effect or an animator bool prints one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest active collider that the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var c in Engine.Components<Collider>())
            {
                float t = c.Enter(origin, direction.normalized);
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A box of the given size around its transform, or a sphere of radius when size is zero.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public Vector3 size;

        // How far along the ray it is entered; -1 when it is missed or holds the origin.
        internal float Enter(Vector3 o, Vector3 d)
        {
            var c = transform.position;
            if (size == Vector3.zero)
            {
                var m = o - c;
                float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - radius * radius, disc = b * b - q;
                return q <= 0 || disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
            }
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float lo = c[i] - size[i] / 2 - o[i], hi = c[i] + size[i] / 2 - o[i];
                if (d[i] == 0)
                {
                    if (lo > 0 || hi < 0) return -1;
                    continue;
                }
                near = Math.Max(near, Math.Min(lo / d[i], hi / d[i]));
                far = Math.Min(far, Math.Max(lo / d[i], hi / d[i]));
            }
            return near > far || near == 0 ? -1 : near;
        }
    }

    public class CharacterController : Component
    {
        public float height = 2;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
        public void Stop() => Console.WriteLine("sound stopped: " + name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine("effect played: " + name);
        public void Stop() => Console.WriteLine("effect stopped: " + name);
    }

    public class AnimationState
    {
        public float speed = 1, time, length = 1;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool Play(string animation) => this[animation].playing = true;
        public bool IsPlaying(string name) => this[name].playing;

        // A clip runs from its time at its speed and stops once its time leaves 0..length.
        void Update()
        {
            foreach (var s in states.Values.Where(s => s.playing))
                if ((s.time += s.speed * Time.deltaTime) < 0 || s.time > s.length)
                {
                    s.playing = false;
                    s.time = 0;
                }
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The length of the state that plays, which the example gives.</summary>
        public float stateLength = 1;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { }
        public void SetBool(string name, bool value) => Console.WriteLine($"animator {this.name}: {name} = {value}");
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at speed, facing that way, while not stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public Vector3 desiredVelocity => isStopped || destination == null || Vector3.Distance(destination.Value, transform.position) < 0.01f
            ? Vector3.zero : (destination.Value - transform.position).normalized * speed;

        void Update()
        {
            var v = desiredVelocity;
            if (v == Vector3.zero) return;
            var rest = destination.Value - transform.position;
            transform.rotation = Quaternion.LookRotation(v);
            transform.position += rest.magnitude <= speed * Time.deltaTime ? rest : v * Time.deltaTime;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public void SetText(string text) => this.text = text;
    }
}
