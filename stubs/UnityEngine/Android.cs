// Stand-in for the Unity engine: the Android Java bridge, printing each call as a device would receive it.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string cls;
        public AndroidJavaObject(string className, params object[] args) { cls = className; }

        static string Arg(object a) => a switch
        {
            null => "null",
            AndroidJavaProxy p => p.javaInterfaceName,
            AndroidJavaObject o => o.cls,
            bool b => b ? "true" : "false",
            _ => Convert.ToString(a, CultureInfo.InvariantCulture)
        };

        T Send<T>(string member, object[] args)
        {
            Console.WriteLine("android: " + cls + "." + member + "(" + string.Join(", ", (args ?? new object[] { null }).Select(Arg)) + ")");
            // Calls here only print. Results are default values, or a new object of the same class
            // name, unlike Unity, which calls into Java.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(cls) : default;
        }

        public void Call(string methodName, params object[] args) => Send<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Send<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Send<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Send<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Send<T>(fieldName, new object[0]);
        public void SetStatic<T>(string fieldName, T val) => Send<object>(fieldName, new object[] { val });
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
    }
}
