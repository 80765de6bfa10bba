// Stand-in for the Unity engine: the built-in components and assets. Plain: the Animator keeps
// its parameters and triggers (there is no controller asset); physics, navigation, audio,
// particles and rendering keep their values and do nothing else; raycasts hit nothing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    /// <summary>
    /// Components and assets here hold the values set on them and do little beyond camera
    /// projection. The Animator keys its parameters and triggers by StringToHash, so the string and
    /// id overloads reach the same entry.
    /// </summary>
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> mParameters = new Dictionary<int, object>();
        readonly HashSet<int> mTriggers = new HashSet<int>();
        int mState;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public Avatar avatar { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        /// <summary>Whether a trigger was set and not yet reset (what a controller would consume).</summary>
        internal bool IsTriggerSet(string name) { return mTriggers.Contains(StringToHash(name)); }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { mTriggers.Add(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { mTriggers.Remove(id); }
        public void SetBool(string name, bool value) { mParameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { mParameters[id] = value; }
        public void SetFloat(string name, float value) { mParameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { mParameters[id] = value; }
        public void SetInteger(string name, int value) { mParameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { mParameters[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return mParameters.TryGetValue(id, out object v) && v is float f ? f : 0f; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { return mParameters.TryGetValue(id, out object v) && v is int i ? i : 0; }

        public void CrossFade(int stateNameHash, float transitionDuration, int layer, float normalizedTime) { mState = stateNameHash; }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { mState = StringToHash(stateName); }

        /// <summary>
        /// Reports only the hash of the last cross-faded state, with normalizedTime 0; Unity's
        /// reports the running state and its progress.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { shortNameHash = mState }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
        /// <summary>
        /// Always false, where Unity reports true during a cross-fade.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public void Update(float deltaTime) { }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        public Color color { get; set; } = Color.white;
        public void SetFloat(string name, float value) { mFloats[name] = value; }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        internal Color mColor = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; }
        public float endWidth { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collider2D : Behaviour
    {
        /// <summary>No shape is authored here, so no point lies inside.</summary>
        public bool OverlapPoint(Vector2 point) { return false; }
    }

    public class PolygonCollider2D : Collider2D { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public void AddForce(Vector3 force, ForceMode mode) { }
        /// <summary>
        /// Moves the transform at once, and AddForce is ignored; Unity applies MovePosition on the
        /// next physics step, and forces change the velocity.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Camera : Behaviour
    {
        public float aspect { get; set; } = 16f / 9f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// Ignores the screen point, so every ray runs along the camera's forward axis; Unity aims
        /// the ray through that pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            // A point behind or level with the camera gives the screen centre (0.5, 0.5) with its
            // depth; Unity projects such points instead.
            if (local.z <= 0f) return new Vector3(0.5f, 0.5f, local.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), local.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = (Vector2)rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Pause or Stop, even after the clip would have ended; Unity
        /// clears it when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float emissionRate { get; set; }
        public void Play() { }
        public void Play(bool withChildren) { }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        /// <summary>No navigation mesh is baked here: every point is its own nearest point.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Succeeds at any distance, unlike Unity, which returns false when no mesh lies within
            // maxDistance.
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    /// <summary>Keeps its destination; with no navigation mesh it plans no path and does not move.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 mDestination;

        public Vector3 destination { get { return mDestination; } set { mDestination = value; } }
        public float speed { get; set; } = 3.5f;
        public float radius { get; set; } = 0.5f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public Vector3 nextPosition { get; set; }
        public Vector3 velocity { get; set; }
        public bool hasPath { get { return false; } }
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return 0f; } }
        public Vector3 steeringTarget { get { return mDestination; } }
        public bool SetDestination(Vector3 target) { mDestination = target; return true; }
        public void ResetPath() { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> mValues = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true; Unity returns false for a parameter the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { mValues[name] = value; return true; }

        /// <summary>What the last SetFloat gave a parameter; only the tests read it.</summary>
        internal bool GetFloat(string name, out float value) { return mValues.TryGetValue(name, out value); }
    }
}
