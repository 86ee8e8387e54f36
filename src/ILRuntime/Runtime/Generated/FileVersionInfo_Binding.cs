/*
 * Binds the Size and MD5 fields of FileVersionInfo to the ILRuntime interpreter through boxed
 * getters and setters plus stack copy and assign delegates. MD5 is a string and travels like any
 * object, through __mStack and CheckCLRTypes. Size is a long, so its stack delegates skip the
 * object list and move the 64-bit value directly in and out of the StackObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class FileVersionInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::FileVersionInfo);

            field = type.GetField("Size", flag);
            app.RegisterCLRFieldGetter(field, get_Size_0);
            app.RegisterCLRFieldSetter(field, set_Size_0);
            // Size gets a stack binding through CopyToStack_Size_0 and AssignFromStack_Size_0,
            // which keep the long in a single Long slot.
            app.RegisterCLRFieldBinding(field, CopyToStack_Size_0, AssignFromStack_Size_0);
            field = type.GetField("MD5", flag);
            app.RegisterCLRFieldGetter(field, get_MD5_1);
            app.RegisterCLRFieldSetter(field, set_MD5_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_MD5_1, AssignFromStack_MD5_1);


        }



        static object get_Size_0(ref object o)
        {
            return ((global::FileVersionInfo)o).Size;
        }
        /// <summary>
        /// Unboxing to System.Int64 needs v to be a boxed long exactly; a boxed int or another
        /// numeric type throws InvalidCastException instead of widening.
        /// </summary>
        static void set_Size_0(ref object o, object v)
        {
            ((global::FileVersionInfo)o).Size = (System.Int64)v;
        }
        static StackObject* CopyToStack_Size_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::FileVersionInfo)o).Size;
            // Tagging the slot as ObjectTypes.Long tells the interpreter how to read it; the value
            // itself is stored by reinterpreting the address of Value as a long pointer, with no
            // boxing, and returning __ret + 1 marks the one slot used.
            __ret->ObjectType = ObjectTypes.Long;
            *(long*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static StackObject* AssignFromStack_Size_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the 64-bit value back the same way CopyToStack_Size_0 wrote it, without
            // checking the slot's ObjectType, so the slot passed in has to already hold a long.
            System.Int64 @Size = *(long*)&ptr_of_this_method->Value;
            ((global::FileVersionInfo)o).Size = @Size;
            return ptr_of_this_method;
        }
        static object get_MD5_1(ref object o)
        {
            return ((global::FileVersionInfo)o).MD5;
        }
        static StackObject* CopyToStack_MD5_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::FileVersionInfo)o).MD5;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_MD5_1(ref object o, object v)
        {
            ((global::FileVersionInfo)o).MD5 = (System.String)v;
        }
        /// <summary>
        /// MD5 takes the object path: ToObject and CheckCLRTypes produce the value, and the cast to
        /// System.String throws InvalidCastException for any non-string before the field is
        /// written.
        /// </summary>
        static StackObject* AssignFromStack_MD5_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @MD5 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::FileVersionInfo)o).MD5 = @MD5;
            return ptr_of_this_method;
        }



    }
}
