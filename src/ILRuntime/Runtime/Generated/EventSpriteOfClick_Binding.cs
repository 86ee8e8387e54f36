/*
 * Lets the ILRuntime interpreter read and write the downe and clicke fields of EventSpriteOfClick
 * without going through reflection on each access. Register looks up each field once and gives the
 * AppDomain four delegates for it: a boxed getter, a boxed setter, and a pair that copies the
 * value onto or assigns it from the interpreter's evaluation stack. Both fields are
 * CallBackPointerEventData, so every stack transfer goes through the managed object list __mStack
 * rather than a raw slot.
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
    unsafe class EventSpriteOfClick_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits GetField to fields declared on EventSpriteOfClick itself, so a
            // field of the same name that is only inherited from a base class is not found; the
            // other flags admit public or private, instance or static fields.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::EventSpriteOfClick);

            // The three registrations after each lookup use the shared field variable, so each
            // group has to come before the next GetField overwrites it.
            field = type.GetField("downe", flag);
            app.RegisterCLRFieldGetter(field, get_downe_0);
            app.RegisterCLRFieldSetter(field, set_downe_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_downe_0, AssignFromStack_downe_0);
            field = type.GetField("clicke", flag);
            app.RegisterCLRFieldGetter(field, get_clicke_1);
            app.RegisterCLRFieldSetter(field, set_clicke_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_clicke_1, AssignFromStack_clicke_1);


        }



        static object get_downe_0(ref object o)
        {
            return ((global::EventSpriteOfClick)o).downe;
        }
        /// <summary>
        /// Pushes the field's value into __mStack through PushObject and returns the pointer
        /// PushObject gives back as the new stack position.
        /// </summary>
        static StackObject* CopyToStack_downe_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSpriteOfClick)o).downe;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_downe_0(ref object o, object v)
        {
            ((global::EventSpriteOfClick)o).downe = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// Fetches the value at ptr_of_this_method, lets CheckCLRTypes convert any interpreter-side
        /// form to the CLR type, then casts and stores it; the pointer is returned without being
        /// advanced.
        /// </summary>
        static StackObject* AssignFromStack_downe_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @downe = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSpriteOfClick)o).downe = @downe;
            return ptr_of_this_method;
        }

        static object get_clicke_1(ref object o)
        {
            return ((global::EventSpriteOfClick)o).clicke;
        }
        static StackObject* CopyToStack_clicke_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSpriteOfClick)o).clicke;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_clicke_1(ref object o, object v)
        {
            ((global::EventSpriteOfClick)o).clicke = (global::CallBackPointerEventData)v;
        }
        static StackObject* AssignFromStack_clicke_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @clicke = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSpriteOfClick)o).clicke = @clicke;
            return ptr_of_this_method;
        }



    }
}
