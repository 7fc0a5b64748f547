// Stand-in for Unity, the phone's cameras, its permission dialog and the ad service: only the
// members that the scripts and Player.cs call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public bool activeSelf = true;
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
    }

    public class Component
    {
        /// <summary>
        /// Each component gets its own GameObject and Transform here. In Unity, components on one
        /// object share them.
        /// </summary>
        public GameObject gameObject = new GameObject();
        public Transform transform = new Transform();
    }

    public class MonoBehaviour : Component
    {
        readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        // Runs up to the first yield, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        // Once a frame: a yielded value waits one frame.
        public void ResumeCoroutines()
        {
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
        }
    }

    public class Renderer : Component { }
    public class Camera : Component { public static Camera main; public float orthographicSize; }
    public class Texture { }
    public class Material { public Texture mainTexture; }
    public static class Time { public static float deltaTime; public static int frameCount; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }
    public enum UserAuthorization { WebCam }

    // The permission dialog.
    public static class Application
    {
        public static bool userGrantsWebCam = true;
        /// <summary>
        /// Returns null at once and asks nothing, while Unity returns an AsyncOperation that
        /// finishes once the user answers. Here the answer is the userGrantsWebCam flag.
        /// </summary>
        public static object RequestUserAuthorization(UserAuthorization mode) => null;
        public static bool HasUserAuthorization(UserAuthorization mode) => userGrantsWebCam;
    }

    public struct WebCamDevice { public string name; public bool isFrontFacing; }

    // A camera's feed: frames come from the player frame after Play on.
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices;
        public static int reportedAngle; // the rotation the phone reports
        public string deviceName;
        /// <summary>
        /// Always the requested size here, whereas Unity reports the camera's actual size.
        /// </summary>
        public readonly int width, height;
        int playFrame = int.MaxValue;

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) =>
            (this.deviceName, width, height) = (deviceName, requestedWidth, requestedHeight);
        public void Play() => playFrame = Time.frameCount;
        /// <summary>
        /// True on every frame after Play's frame, while in Unity it is true only when a new camera
        /// frame has arrived.
        /// </summary>
        public bool didUpdateThisFrame => Time.frameCount > playFrame;
        public int videoRotationAngle => reportedAngle;
    }

    public struct Vector3
    {
        public static readonly Vector3 forward = new Vector3(0, 0, 1);
        public float x, y, z;

        public Vector3(float x, float y, float z) => Set(x, y, z);
        public void Set(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
        }

        // The turn b, then a.
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##}, {w:0.##})");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.Advertisements
{
    // The ad service: ready as the player or a test sets.
    public static class Advertisement
    {
        public static bool ready;
        public static int shown;
        public static bool IsReady() => ready;
        /// <summary>
        /// Only counts calls. No ad plays, and readiness stays as set.
        /// </summary>
        public static void Show() => shown++;
    }
}
