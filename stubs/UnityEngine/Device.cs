// Part of the Unity engine stand-in (see Core.cs): immediate-mode GUI with no renderer (GUI.Label
// records what it was asked to draw), the clipboard, and the Android bridge. The device is not
// rebuilt: each Java call is printed and recorded, object results are stand-in objects, other
// results are default values, and a runnable handed to the device is run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight,
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>What Label was asked to draw since the last reset, in order.</summary>
        public static readonly List<(Rect position, string text, GUIStyle style)> labels = new List<(Rect, string, GUIStyle)>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add((position, text, style));
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call that reached the device, as "object.member(arguments)".</summary>
        public static readonly List<string> calls = new List<string>();
        readonly string javaName;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            if (args.Length > 0)
                Record("new", args);
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            foreach (var runnable in args.OfType<AndroidJavaRunnable>())
                runnable();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Result<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            Record("get " + fieldName, new object[0]);
            return Result<T>(fieldName);
        }

        public void Set<T>(string fieldName, T val)
        {
            Record("set " + fieldName, new object[] { val });
        }

        public T GetStatic<T>(string fieldName)
        {
            Record("get " + fieldName, new object[0]);
            return Result<T>(fieldName);
        }

        public void Dispose()
        {
        }

        void Record(string member, object[] args)
        {
            string text = javaName + "." + member + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.javaName : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
            Console.WriteLine("[Android] " + text);
            lock (calls)
                calls.Add(text);
        }

        static T Result<T>(string member)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(member);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
