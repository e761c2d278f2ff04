// Stand-in for the Unity engine (UnityEngine): Application, Screen, Input, Debug, the Android bridge (inert) and the inspector attributes; not the real engine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        /// <summary>The editor's platform: OSXEditor on macOS, WindowsEditor elsewhere.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXEditor : RuntimePlatform.WindowsEditor; }
        }

        public static int targetFrameRate = -1;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Input
    {
        internal static Vector3 s_mousePosition;

        /// <summary>The last pointer position the host sent, in screen pixels.</summary>
        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool multiTouchEnabled = true;
    }

    /// <summary>Prints the message as it is.</summary>
    public static class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(Text(message));
        }

        /// <summary>As in Unity, an exception thrown by a script is printed and the frame goes on.</summary>
        public static void LogException(Exception e)
        {
            Console.WriteLine("[exception] " + e);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(Text(message));
        }
    }

    /// <summary>No Android here: every call does nothing and every answer is the default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
