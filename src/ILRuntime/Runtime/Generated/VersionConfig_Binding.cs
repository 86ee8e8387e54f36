/*
 * Exposes VersionConfig's FileInfoDict field, a dictionary from string keys to FileVersionInfo, to
 * interpreted ILRuntime code. Register resolves the field once and installs a boxed getter/setter
 * pair and a stack copy/assign pair with the AppDomain; the helpers hold no state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class VersionConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::VersionConfig);

            // With DeclaredOnly, the field must be declared on VersionConfig itself; an inherited
            // field would not be found.
            field = type.GetField("FileInfoDict", flag);
            app.RegisterCLRFieldGetter(field, get_FileInfoDict_0);
            app.RegisterCLRFieldSetter(field, set_FileInfoDict_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_FileInfoDict_0, AssignFromStack_FileInfoDict_0);

        }


        static object get_FileInfoDict_0(ref object o)
        {
            return ((global::VersionConfig)o).FileInfoDict;
        }

        /// <summary>
        /// Writes the dictionary reference into the slot at __ret, so interpreted code and host
        /// code work on the same dictionary instance.
        /// </summary>
        static StackObject* CopyToStack_FileInfoDict_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::VersionConfig)o).FileInfoDict;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_FileInfoDict_0(ref object o, object v)
        {
            ((global::VersionConfig)o).FileInfoDict = (System.Collections.Generic.Dictionary<System.String, global::FileVersionInfo>)v;
        }

        /// <summary>
        /// Unlike set_FileInfoDict_0, the stack value goes through CheckCLRTypes for the dictionary
        /// type before the cast; the slot is not freed here and its pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_FileInfoDict_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @FileInfoDict = (System.Collections.Generic.Dictionary<System.String, global::FileVersionInfo>)typeof(System.Collections.Generic.Dictionary<System.String, global::FileVersionInfo>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::VersionConfig)o).FileInfoDict = @FileInfoDict;
            return ptr_of_this_method;
        }

    }
}
