// Stand-in for the ILRuntime IL interpreter, which no registry serves. Only what the launcher's
// generated bindings and ILManager call is here. The AppDomain keeps every registration where a
// caller can read it, the stack types do real stack work, and LoadAssembly/Invoke run the hot-fix
// assembly through reflection: the scripts run as ordinary .NET code, not interpreted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null,
        Integer,
        Long,
        Float,
        Double,
        Object,
    }

    /// <summary>One interpreter stack slot: a long or double spans Value and ValueLow.</summary>
    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;
        public int ValueLow;

        public static unsafe object ToObject(StackObject* esp, ILRuntime.Runtime.Enviorment.AppDomain domain, IList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Integer: return esp->Value;
                case ObjectTypes.Long: return *(long*)&esp->Value;
                case ObjectTypes.Float: return *(float*)&esp->Value;
                case ObjectTypes.Double: return *(double*)&esp->Value;
                case ObjectTypes.Object: return mStack[esp->Value];
                default: return null;
            }
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    public class ILIntepreter
    {
        public ILIntepreter(ILRuntime.Runtime.Enviorment.AppDomain domain)
        {
            AppDomain = domain;
        }

        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get; private set; }

        public static unsafe StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        /// <summary>Writes obj into the slot at esp (primitives by value, others on mStack) and returns the next slot.</summary>
        public static unsafe StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            switch (obj)
            {
                case null:
                    esp->ObjectType = ObjectTypes.Null;
                    esp->Value = -1;
                    break;
                case bool b:
                    esp->ObjectType = ObjectTypes.Integer;
                    esp->Value = b ? 1 : 0;
                    break;
                case int i:
                    esp->ObjectType = ObjectTypes.Integer;
                    esp->Value = i;
                    break;
                case long l:
                    esp->ObjectType = ObjectTypes.Long;
                    *(long*)&esp->Value = l;
                    break;
                case float f:
                    esp->ObjectType = ObjectTypes.Float;
                    *(float*)&esp->Value = f;
                    break;
                case double d:
                    esp->ObjectType = ObjectTypes.Double;
                    *(double*)&esp->Value = d;
                    break;
                default:
                    esp->ObjectType = ObjectTypes.Object;
                    esp->Value = mStack.Count;
                    mStack.Add(obj);
                    break;
            }
            return esp + 1;
        }

        /// <summary>Releases the slot: an object slot drops its mStack entry.</summary>
        public unsafe void Free(StackObject* esp)
        {
            if (esp->ObjectType == ObjectTypes.Object)
            {
                int idx = esp->Value;
                if (idx == mStack.Count - 1)
                    mStack.RemoveAt(idx);
                else if (idx >= 0 && idx < mStack.Count)
                    mStack[idx] = null;
            }
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = -1;
            esp->ValueLow = 0;
        }

        /// <summary>The managed stack that object slots index into and Free releases from.</summary>
        public readonly IList<object> mStack = new List<object>();
    }
}

namespace ILRuntime.CLR.Method
{
    public class CLRMethod
    {
        public CLRMethod(MethodBase method)
        {
            Method = method;
        }

        public MethodBase Method { get; private set; }
    }
}

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>Turns a value read off the stack into the CLR type: ints to bools and enums, adaptors to their instance.</summary>
        public static object CheckCLRTypes(this Type pt, object obj)
        {
            if (obj == null)
                return null;
            if (pt.IsInstanceOfType(obj))
                return obj;
            if (pt == typeof(bool) && obj is int i)
                return i == 1;
            if (pt.IsEnum)
                return Enum.ToObject(pt, obj);
            if (pt.IsPrimitive && obj is IConvertible)
                return Convert.ChangeType(obj, pt);
            return obj;
        }
    }
}

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);
    public delegate object CLRFieldGetterDelegate(ref object target);
    public delegate void CLRFieldSetterDelegate(ref object target, object value);
    public unsafe delegate StackObject* CLRFieldBindingDelegate(ref object target, ILIntepreter intp, StackObject* esp, IList<object> mStack);

    /// <summary>A CLR object standing in for a script object; ILInstance is the script object itself.</summary>
    public interface CrossBindingAdaptorType
    {
        object ILInstance { get; }
    }

    public class AppDomain
    {
        public readonly Dictionary<MethodBase, CLRRedirectionDelegate> RedirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> FieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldSetterDelegate> FieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        public readonly Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>> FieldBindingMap = new Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>>();
        public readonly List<Assembly> LoadedAssemblies = new List<Assembly>();

        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi != null)
                RedirectMap[mi] = func;
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            if (f != null)
                FieldGetterMap[f] = getter;
        }

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter)
        {
            if (f != null)
                FieldSetterMap[f] = setter;
        }

        public void RegisterCLRFieldBinding(FieldInfo f, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)
        {
            if (f != null)
                FieldBindingMap[f] = new KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>(copyToStack, assignFromStack);
        }

        /// <summary>Loads the hot-fix assembly (and its symbols, when given) so Invoke can reach its types.</summary>
        public void LoadAssembly(Stream stream, Stream symbol = null)
        {
            LoadedAssemblies.Add(Assembly.Load(ReadAll(stream), symbol == null ? null : ReadAll(symbol)));
        }

        /// <summary>Calls a method of a loaded type by name; instance is null for a static method.</summary>
        public object Invoke(string type, string method, object instance, params object[] p)
        {
            for (int i = LoadedAssemblies.Count - 1; i >= 0; i--)
            {
                Type t = LoadedAssemblies[i].GetType(type);
                if (t == null)
                    continue;
                MethodInfo m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
                if (m == null)
                    throw new MissingMethodException(type, method);
                try
                {
                    return m.Invoke(instance, p == null || p.Length == 0 ? null : p);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
            throw new TypeLoadException("Cannot find type " + type);
        }

        static byte[] ReadAll(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
