// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass): there is
// no phone and no Java VM, so each call goes to a stand-in for the native class, registered under
// the Java class name by the stand-in of the SDK that ships it (stubs/AdUnion). A class that no
// stand-in registered is not found, and a method its stand-in does not know is not found either.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A native class's static side, as a stand-in answers it.
    internal interface IAndroidJavaNative
    {
        object CallStatic(string methodName, object[] args);

        object GetStatic(string fieldName);
    }

    internal static class AndroidJavaRegistry
    {
        private static readonly Dictionary<string, IAndroidJavaNative> s_classes = new Dictionary<string, IAndroidJavaNative>();

        internal static void Register(string className, IAndroidJavaNative native)
        {
            lock (s_classes)
            {
                s_classes[className] = native;
            }
        }

        internal static IAndroidJavaNative Find(string className)
        {
            lock (s_classes)
            {
                IAndroidJavaNative native;
                if (className == null || !s_classes.TryGetValue(className, out native))
                {
                    throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
                }
                return native;
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_className;

        internal AndroidJavaObject(string className)
        {
            m_className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidJavaRegistry.Find(m_className).CallStatic(methodName, args ?? new object[0]);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)AndroidJavaRegistry.Find(m_className).CallStatic(methodName, args ?? new object[0]);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)AndroidJavaRegistry.Find(m_className).GetStatic(fieldName);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return m_className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            AndroidJavaRegistry.Find(className);
        }
    }
}
