// Stand-in for the Unity engine's value types, services and assets that src/ calls (Vector2,
// Vector3, Color, Rect, Mathf, Random, Time, Debug, Application, Input, Camera, AudioSource,
// AudioClip, Sprite, Texture2D, WWW, yield instructions, Header): only what src/ calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
        public static Color black => new Color(0, 0, 0);
        /// <summary>
        /// This is an exact float comparison; Unity's Color equality allows a tiny difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        /// <summary>
        /// This names red, yellow and black, whereas Unity always prints RGBA with three decimals.
        /// </summary>
        public override string ToString() =>
            this == red ? "red" : this == yellow ? "yellow" : this == black ? "black" : "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>Leaves out max; gives min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) => min + (float)(rng.Next(0, 1000001) / 1000000.0) * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The player is not a device.</summary>
        public static bool isEditor => true;

        /// <summary>
        /// This only prints the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        /// <summary>
        /// This ends the player even though isEditor is true, whereas Unity ignores Quit in the
        /// editor.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Input
    {
        /// <summary>Set by the player's drag.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The scene's live camera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c)
                        return c;
                return null;
            }
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public enum TextureFormat { DXT1 }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        public TextureFormat format;
        /// <summary>Missing art: nothing is ever drawn into it.</summary>
        public bool blank = true;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            name = "Texture2D " + width + "x" + height;
        }

        public override string ToString() => name + (blank ? " (blank)" : "");
    }

    /// <summary>Sound: Play prints the clip's name, which is how a player of the console hears the game.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // This stays true until Stop, even with no clip; in Unity it turns false when the clip
            // ends.
            isPlaying = true;
            Console.WriteLine("sound: " + (clip == null ? "(no clip) on " + name : clip.name));
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>There is no network here: every request completes at once with an error.</summary>
    public class WWW
    {
        public string error => "no network";

        public WWW(string url)
        {
            Console.WriteLine("WWW " + url + ": " + error);
        }

        /// <summary>Leaves the texture blank: missing art is a blank placeholder.</summary>
        public void LoadImageIntoTexture(Texture2D tex) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
