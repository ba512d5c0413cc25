// Stand-in for Unity's Android bridge (not the engine itself): a Java class is found as the C#
// stand-in in stubs/ whose namespace and name are the Java name, and called by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public static class AndroidJNIHelper
    {
        /// <summary>
        /// Only a field here, and setting it changes nothing, where Unity then logs the calls made
        /// through the bridge.
        /// </summary>
        public static bool debug;
    }

    public class AndroidJavaObject
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.DoNotWrapExceptions;
        protected Type type;
        object instance;

        protected AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Find(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        protected static Type Find(string className)
        {
            // A missing class throws TypeLoadException here, where Unity throws
            // AndroidJavaException.
            return typeof(AndroidJavaObject).Assembly.GetType(className)
                ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        internal static AndroidJavaObject Wrap(object instance)
        {
            return instance == null ? null : new AndroidJavaObject { type = instance.GetType(), instance = instance };
        }

        static object[] Unwrap(object[] args)
        {
            return args.Select(arg => arg is AndroidJavaObject java ? java.instance : arg).ToArray();
        }

        static T Result<T>(object result)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)Wrap(result) : (T)result;
        }

        object Invoke(string methodName, BindingFlags kind, object[] args)
        {
            return type.InvokeMember(methodName, BindingFlags.InvokeMethod | Members | kind, null,
                kind == BindingFlags.Static ? null : instance, Unwrap(args));
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Instance, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(methodName, BindingFlags.Instance, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Static, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Invoke(methodName, BindingFlags.Static, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(type.GetField(fieldName).GetValue(null));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            type = Find(className);
        }
    }

    /// <summary>A C# listener for a Java interface: Invoke calls its method of that name.</summary>
    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored here, where Unity builds from it the Java object that
        /// forwards the interface's calls to this proxy.
        /// </summary>
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = args.Select((arg, i) =>
                parameters[i].ParameterType == typeof(AndroidJavaObject) ? AndroidJavaObject.Wrap(arg) : arg).ToArray();
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }
}
