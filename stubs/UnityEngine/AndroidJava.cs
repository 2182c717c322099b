// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject. The phone side is a .NET
// stand-in (the Native assembly): a Java class is the .NET type of the same full name (e.g.
// com.unity3d.player.UnityPlayer), its fields, properties and methods are reached by reflection.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Java classes and objects map to .NET types and instances; AndroidJavaClass resolves the
    /// type, and Call, CallStatic and GetStatic then find its members by name.
    /// </summary>
    public class AndroidJavaObject
    {
        internal object m_Object;
        internal Type m_Type;

        internal AndroidJavaObject()
        {
        }

        internal AndroidJavaObject(object instance)
        {
            m_Object = instance;
            m_Type = instance.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(m_Object, methodName, args, m_Object == null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args, true);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            object value;
            FieldInfo f = m_Type.GetField(fieldName, flags);
            if (f != null) value = f.GetValue(null);
            else
            {
                PropertyInfo p = m_Type.GetProperty(fieldName, flags);
                // A static property also answers here, where Unity reads only Java fields, and a
                // miss throws a plain Exception rather than Unity's AndroidJavaException.
                if (p == null) throw new Exception("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in " + m_Type.FullName);
                value = p.GetValue(null);
            }
            return (FieldType)Convert(value, typeof(FieldType));
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return null;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(AndroidJavaObject)) return new AndroidJavaObject(value);
            return System.Convert.ChangeType(value, type);
        }

        void Invoke(object target, string methodName, object[] args, bool isStatic)
        {
            if (args == null) args = new object[0];
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo mi in m_Type.GetMethods(flags))
            {
                ParameterInfo[] ps = mi.GetParameters();
                // The first method matching name and argument count wins, unlike Unity, which
                // matches the JNI signature of the argument types.
                if (mi.Name != methodName || ps.Length != args.Length) continue;
                object[] converted = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    object a = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).m_Object : args[i];
                    converted[i] = Convert(a, ps[i].ParameterType);
                }
                try
                {
                    mi.Invoke(target, converted);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
                return;
            }
            throw new Exception("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in " + m_Type.FullName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            m_Type = Resolve(className);
            if (m_Type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        static Type Resolve(string className)
        {
            Type t = Types.Find(className, x => x.FullName == className);
            if (t != null) return t;
            string native = Path.Combine(AppContext.BaseDirectory, "Native.dll");
            if (!File.Exists(native)) return null;
            try
            {
                Assembly.LoadFrom(native);
            }
            catch (Exception)
            {
                return null;
            }
            return Types.Find(className, x => x.FullName == className);
        }
    }
}
