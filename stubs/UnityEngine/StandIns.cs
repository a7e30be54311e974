// Stand-ins with no output device for the engine parts that the game touches: attributes,
// materials and renderers, sky, camera, particles, audio, 3D text, and the Android bridge
// (AndroidJavaClass / AndroidJavaObject) to the activity and its payment SDK.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class Space : Attribute { public Space(float height) { } }

    public class Material : Object
    {
        public Color color = Color.white;
        public void SetColor(string propertyName, Color color) { this.color = color; }
    }

    public class MeshRenderer : Component
    {
        Material instance;
        /// <summary>Each renderer gets its own material on first use, as in Unity.</summary>
        public Material material { get { return instance ?? (instance = new Material { name = name }); } }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Camera : Behaviour { }

    /// <summary>Nothing is drawn; a burst counts as playing for half a second of game time.</summary>
    public class ParticleSystem : Component
    {
        float until;
        public bool isPlaying { get { return Time.time < until; } }
        public void Play() { until = Time.time + 0.5f; }
        public void Stop() { until = 0; }
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    /// <summary>No sound device: a play is only recorded in <see cref="played"/>, for the host to show.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();
        float until;
        public AudioClip clip;
        public bool isPlaying { get { return Time.time < until; } }

        public void Play()
        {
            played.Add(clip);
            until = Time.time + clip.length;
        }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    /// <summary>The Java side: Call("X_OnClick") answers by sending X_CallBack(answer) to the scene
    /// objects that have that method. The answer is "1" (not paid); only a test may set "0".</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static string answer = "1";

        public void Call(string methodName)
        {
            const string suffix = "_OnClick";
            if (methodName.EndsWith(suffix))
                Host.Broadcast(methodName.Substring(0, methodName.Length - suffix.Length) + "_CallBack", answer);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
