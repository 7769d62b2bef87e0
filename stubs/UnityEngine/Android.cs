// Stands in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject), for the
// Android device behind it (com.unity3d.player.UnityPlayer, its activity, PackageManager,
// PackageInfo, Signature) and for the game's own Java plugin com.zalvirio.xfaman.MainActivity
// (ads, share, exit dialog, billing). There is no Java VM: each Java class the game names is a
// C# stand-in below, and the bridge calls its members by name through reflection.
//
// The stand-in device is not the game's phone: its installed app is "standin.device", signed with
// a key made fresh for each run, so the game's package and signature checks refuse and quit.
// Nothing here can be set to make them pass.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using StandIn;

namespace UnityEngine
{
    // Thrown where Java would throw (unknown class, missing member, NameNotFoundException).
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        // The Java classes the game names by string, and the stand-in that plays each.
        static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "com.zalvirio.xfaman.MainActivity", typeof(GamePlugin) },
        };

        readonly object m_object; // null for a class reference
        readonly Type m_class;

        internal AndroidJavaObject(object obj)
        {
            m_object = obj;
            m_class = obj.GetType();
        }

        protected AndroidJavaObject(string className)
        {
            if (!s_classes.TryGetValue(className, out m_class))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, false, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, false, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, true, args));
        }

        public T Get<T>(string fieldName)
        {
            return Wrap<T>(Field(fieldName, false).GetValue(m_object));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(Field(fieldName, true).GetValue(null));
        }

        public void Dispose() { }

        object Invoke(string name, bool isStatic, object[] args)
        {
            if (!isStatic && m_object == null)
                throw new AndroidJavaException("cannot call instance method " + name + " on a class");
            args = args ?? new object[0];
            for (int i = 0; i < args.Length; i++)
                if (args[i] is AndroidJavaObject ajo) args[i] = ajo.m_object;
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in m_class.GetMethods(flags))
            {
                if (m.Name != name || !Fits(m.GetParameters(), args)) continue;
                try { return m.Invoke(isStatic ? null : m_object, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + name);
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
                if (args[i] != null ? !ps[i].ParameterType.IsInstanceOfType(args[i]) : ps[i].ParameterType.IsValueType)
                    return false;
            return true;
        }

        FieldInfo Field(string name, bool isStatic)
        {
            if (!isStatic && m_object == null)
                throw new AndroidJavaException("cannot get instance field " + name + " of a class");
            var f = m_class.GetField(name, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance));
            if (f == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + name);
            return f;
        }

        static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value));
            if (typeof(T) == typeof(AndroidJavaObject[]))
            {
                var src = (Array)value;
                var arr = new AndroidJavaObject[src.Length];
                for (int i = 0; i < arr.Length; i++)
                    arr[i] = src.GetValue(i) == null ? null : new AndroidJavaObject(src.GetValue(i));
                return (T)(object)arr;
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>What the game asked of its Java plugin, and the one switch a test may turn.</summary>
    public static class PluginStandIn
    {
        /// <summary>The object the plugin sends its answers to (UnitySendMessage by name): the
        /// scene's object holding Tongji must carry this name.</summary>
        public const string ReceiverObject = "Tongji";

        /// <summary>Set by a test to have the next Buy paid (answered "Buysuccess" with the product
        /// id); it turns itself off again. Left false, every Buy answers "Goumaishibai".</summary>
        public static bool PayNextPurchase;

        /// <summary>Each call the game made to the plugin, e.g. "Buy(jinbi01)", "ExitGame()".</summary>
        public static readonly List<string> Calls = new List<string>();

        public static void Reset()
        {
            PayNextPurchase = false;
            Calls.Clear();
        }
    }

    // com.unity3d.player.UnityPlayer: the activity, and the way Java code calls the game.
    internal class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        // Delivers a message to the object of that name, as the engine does for a plugin. The
        // stand-in reaches it even while inactive, so that a test that begins behind Tongji's
        // signature check (Tongji on an inactive object, its Awake never run) gets the answers.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(objectName) ?? Engine.AllGameObjects.FirstOrDefault(o => o.name == objectName);
            if (go == null)
            {
                Debug.LogWarning("UnitySendMessage: no object named " + objectName + " for " + methodName);
                return;
            }
            go.SendMessage(methodName, message);
        }
    }

    // android.app.Activity of the stand-in device's installed app.
    internal class Activity
    {
        internal const string PackageName = "standin.device";
        readonly PackageManager m_pm = new PackageManager();

        public PackageManager getPackageManager() { return m_pm; }

        public string getPackageName()
        {
            Debug.Log("[device stand-in] package name: " + PackageName);
            return PackageName;
        }
    }

    // android.content.pm.PackageManager: knows only the one installed app.
    internal class PackageManager
    {
        public const int GET_SIGNATURES = 64;

        public PackageInfo getPackageInfo(string packageName, int flags)
        {
            if (packageName != Activity.PackageName)
                throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + packageName);
            var info = new PackageInfo();
            if ((flags & GET_SIGNATURES) != 0) info.signatures = new[] { Signature.Own };
            return info;
        }
    }

    internal class PackageInfo
    {
        public Signature[] signatures;
    }

    // android.content.pm.Signature: the app's signing certificate. This device's app is signed
    // with a key generated for this run, so its hash is its own and not the game's.
    internal class Signature
    {
        internal static readonly Signature Own = new Signature(RandomNumberGenerator.GetBytes(256));
        readonly byte[] m_bytes;

        Signature(byte[] bytes) { m_bytes = bytes; }

        // As Java: Arrays.hashCode of the certificate bytes.
        public int hashCode()
        {
            int h = 1;
            foreach (byte b in m_bytes) h = unchecked(31 * h + (sbyte)b);
            Debug.Log("[device stand-in] signature hash: " + h);
            return h;
        }
    }

    // com.zalvirio.xfaman.MainActivity, the game's plugin. No ad network, share target, store or
    // dialog here: it records what it was asked, and billing answers unpaid unless a test said pay.
    internal class GamePlugin
    {
        static readonly GamePlugin s_instance = new GamePlugin();

        public static GamePlugin getInstance() { return s_instance; }

        public void Buy(string productId)
        {
            PluginStandIn.Calls.Add("Buy(" + productId + ")");
            if (PluginStandIn.PayNextPurchase)
            {
                PluginStandIn.PayNextPurchase = false;
                UnityPlayer.UnitySendMessage(PluginStandIn.ReceiverObject, "Buysuccess", productId);
            }
            else
            {
                UnityPlayer.UnitySendMessage(PluginStandIn.ReceiverObject, "Goumaishibai", "");
            }
        }

        public void startRewardVideoActivity() { PluginStandIn.Calls.Add("startRewardVideoActivity()"); }

        public void initPlayCP() { PluginStandIn.Calls.Add("initPlayCP()"); }

        public void WeixinFenxianghaoyou() { PluginStandIn.Calls.Add("WeixinFenxianghaoyou()"); }

        public void ExitGame()
        {
            PluginStandIn.Calls.Add("ExitGame()");
            Application.Quit();
        }
    }
}
