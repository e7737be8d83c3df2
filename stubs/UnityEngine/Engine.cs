// Stands in for the Unity engine: values, time, the machine's settings, the screen, audio and the
// rendering components that the scripts set. What comes from the machine is read from environment
// variables: UNITY_PERSISTENT_DATA_PATH, UNITY_DEVICE_MODEL and UNITY_DISPLAY_SIZE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// t is clamped to [0, 1]; the ends return a and b exactly.
        /// </summary>
        public static float Lerp(float a, float b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return a * (1 - t) + b * t;
        }

        /// <summary>
        /// True when a and b differ by at most a millionth of the larger of 1 and their size.
        /// </summary>
        public static bool Approximately(float a, float b)
        {
            // Near zero this accepts a difference of up to 1e-6, far looser than Unity, whose
            // tolerance there is a few times float epsilon.
            return MathF.Abs(a - b) <= 1e-6f * MathF.Max(1f, MathF.Max(MathF.Abs(a), MathF.Abs(b)));
        }

        public static float Floor(float f)
        {
            return MathF.Floor(f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        Unknown
    }

    public enum RuntimePlatform
    {
        IPhonePlayer,
        LinuxPlayer,
        OSXPlayer,
        WindowsPlayer
    }

    public static class Application
    {
        /// <summary>
        /// UNITY_PERSISTENT_DATA_PATH, else a unity3d folder in the user's local data; created when
        /// missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                              ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Follows the OS locale (LANG on Linux).
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return SystemLanguage.Chinese;
                    case "en":
                        return SystemLanguage.English;
                    // Any other language gives Unknown here, whereas Unity names it, for example
                    // French.
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Every script gets OnApplicationQuit, then the run ends.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.Quit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_MODEL") ?? Environment.MachineName; }
        }
    }

    public enum FullScreenMode
    {
        FullScreenWindow,
        Windowed
    }

    public struct DisplayInfo
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        /// <summary>
        /// Both start at 0 and change only through SetResolution; Unity reports the current
        /// window's size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }

        /// <summary>
        /// UNITY_DISPLAY_SIZE as WIDTHxHEIGHT, else 1920x1080.
        /// </summary>
        public static DisplayInfo mainWindowDisplayInfo
        {
            get
            {
                string[] size = (Environment.GetEnvironmentVariable("UNITY_DISPLAY_SIZE") ?? "1920x1080").Split('x');
                return new DisplayInfo { width = int.Parse(size[0]), height = int.Parse(size[1]) };
            }
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            // Only stores the value: no state machine runs and nothing animates, unlike Unity's
            // Animator.
            parameters[name] = value;
        }
    }

    public class Material
    {
        private readonly HashSet<string> keywords = new HashSet<string>();

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return keywords.Contains(keyword);
        }
    }
}
