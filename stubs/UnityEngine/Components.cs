// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and wheels that hold their
// values (there is no physics: a host sends contacts with SendMessage and sets velocities), and an
// Animator, Animation, AudioSource, renderers and Gizmos that only keep what they are told, so a
// host can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle;
    }

    // A contact, as a host sends it with SendMessage("OnCollisionEnter", new Collision(other)).
    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public struct RaycastHit { }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        // Weight, body, head, eyes and clamp weights, and the position, of the last look-at.
        public float[] lookAtWeight;
        public Vector3 lookAtPosition;

        T Get<T>(string key) { return values.TryGetValue(key, out object value) ? (T)value : default(T); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { values["IKPositionWeight" + goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { values["IKPosition" + goal] = goalPosition; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { values["IKRotationWeight" + goal] = value; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { values["IKRotation" + goal] = goalRotation; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return Get<float>("IKPositionWeight" + goal); }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return Get<Vector3>("IKPosition" + goal); }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return Get<float>("IKRotationWeight" + goal); }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return Get<Quaternion>("IKRotation" + goal); }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { lookAtWeight = new[] { weight, bodyWeight, headWeight, eyesWeight, clampWeight }; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.values = new Dictionary<string, object>(values);
            return copy;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
        /// <summary>
        /// This always returns true and only records the name. Unity returns false when there is no
        /// clip of that name.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        /// <summary>
        /// This is a plain field, so reading it gives back the very object set. In Unity, reading
        /// material makes an instance of it.
        /// </summary>
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public static class Gizmos
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color;
        // The cubes drawn, in order.
        public static List<(Matrix4x4 matrix, Color color, Vector3 center, Vector3 size)> cubes = new List<(Matrix4x4, Color, Vector3, Vector3)>();
        public static void DrawCube(Vector3 center, Vector3 size) { cubes.Add((matrix, color, center, size)); }
    }
}
