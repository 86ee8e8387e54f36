/*
 * Exposes seven CallBackPointerEventData fields of EventSprite (drage, upe, endDrage, clicke,
 * downe, beginDrage and entere) to the ILRuntime interpreter so hosted code can reach them without
 * reflection. Register resolves each field by name and installs, through the same AppDomain, a
 * boxed getter and setter plus a stack copy and assign pair. The per-field methods share one
 * shape: getters and setters move boxed objects, CopyToStack pushes the value into the managed
 * object list, and AssignFromStack reads a stack slot, normalises it with CheckCLRTypes and stores
 * it. Adding a field means adding one four-call group in Register and the four matching methods.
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
    unsafe class EventSprite_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // With DeclaredOnly, only fields declared on EventSprite itself match; combining
            // Public with NonPublic and Instance with Static means the name alone decides,
            // whatever the field's access or static-ness.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::EventSprite);

            // Each group of calls depends on the GetField just before it, because field is
            // overwritten by the next lookup; moving a registration below a later GetField would
            // bind it to the wrong field.
            field = type.GetField("drage", flag);
            app.RegisterCLRFieldGetter(field, get_drage_0);
            app.RegisterCLRFieldSetter(field, set_drage_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_drage_0, AssignFromStack_drage_0);
            field = type.GetField("upe", flag);
            app.RegisterCLRFieldGetter(field, get_upe_1);
            app.RegisterCLRFieldSetter(field, set_upe_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_upe_1, AssignFromStack_upe_1);
            field = type.GetField("endDrage", flag);
            app.RegisterCLRFieldGetter(field, get_endDrage_2);
            app.RegisterCLRFieldSetter(field, set_endDrage_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_endDrage_2, AssignFromStack_endDrage_2);
            field = type.GetField("clicke", flag);
            app.RegisterCLRFieldGetter(field, get_clicke_3);
            app.RegisterCLRFieldSetter(field, set_clicke_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_clicke_3, AssignFromStack_clicke_3);
            field = type.GetField("downe", flag);
            app.RegisterCLRFieldGetter(field, get_downe_4);
            app.RegisterCLRFieldSetter(field, set_downe_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_downe_4, AssignFromStack_downe_4);
            field = type.GetField("beginDrage", flag);
            app.RegisterCLRFieldGetter(field, get_beginDrage_5);
            app.RegisterCLRFieldSetter(field, set_beginDrage_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_beginDrage_5, AssignFromStack_beginDrage_5);
            field = type.GetField("entere", flag);
            app.RegisterCLRFieldGetter(field, get_entere_6);
            app.RegisterCLRFieldSetter(field, set_entere_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_entere_6, AssignFromStack_entere_6);


        }



        /// <summary>
        /// The cast throws InvalidCastException if o holds anything other than an EventSprite.
        /// </summary>
        static object get_drage_0(ref object o)
        {
            return ((global::EventSprite)o).drage;
        }
        /// <summary>
        /// The value goes into __mStack through PushObject, and the pointer PushObject returns is
        /// handed back unchanged as the new stack position.
        /// </summary>
        static StackObject* CopyToStack_drage_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).drage;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The cast of v throws InvalidCastException for an object of an unrelated type; writing
        /// through the cast on o compiles only because EventSprite is a class, so the change lands
        /// on the instance o refers to.
        /// </summary>
        static void set_drage_0(ref object o, object v)
        {
            ((global::EventSprite)o).drage = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// ToObject fetches the value at ptr_of_this_method using __domain and __mStack,
        /// CheckCLRTypes converts interpreter-side representations to the CLR type before the cast,
        /// and the same pointer is returned without advancing.
        /// </summary>
        static StackObject* AssignFromStack_drage_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @drage = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).drage = @drage;
            return ptr_of_this_method;
        }

        static object get_upe_1(ref object o)
        {
            return ((global::EventSprite)o).upe;
        }
        static StackObject* CopyToStack_upe_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).upe;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_upe_1(ref object o, object v)
        {
            ((global::EventSprite)o).upe = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// Same steps as the drage assignment with only the target field changed, so any change to
        /// how values are read from the stack has to be repeated in all seven AssignFromStack
        /// methods.
        /// </summary>
        static StackObject* AssignFromStack_upe_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @upe = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).upe = @upe;
            return ptr_of_this_method;
        }

        static object get_endDrage_2(ref object o)
        {
            return ((global::EventSprite)o).endDrage;
        }
        static StackObject* CopyToStack_endDrage_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).endDrage;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_endDrage_2(ref object o, object v)
        {
            ((global::EventSprite)o).endDrage = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// The value is fully converted and cast before the field is touched, so a failing cast
        /// leaves endDrage holding its previous value.
        /// </summary>
        static StackObject* AssignFromStack_endDrage_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @endDrage = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).endDrage = @endDrage;
            return ptr_of_this_method;
        }

        static object get_clicke_3(ref object o)
        {
            return ((global::EventSprite)o).clicke;
        }
        static StackObject* CopyToStack_clicke_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).clicke;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_clicke_3(ref object o, object v)
        {
            ((global::EventSprite)o).clicke = (global::CallBackPointerEventData)v;
        }
        static StackObject* AssignFromStack_clicke_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @clicke = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).clicke = @clicke;
            return ptr_of_this_method;
        }

        static object get_downe_4(ref object o)
        {
            return ((global::EventSprite)o).downe;
        }
        static StackObject* CopyToStack_downe_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).downe;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_downe_4(ref object o, object v)
        {
            ((global::EventSprite)o).downe = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// Like the other assign methods it returns ptr_of_this_method itself; it does not move the
        /// stack position.
        /// </summary>
        static StackObject* AssignFromStack_downe_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @downe = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).downe = @downe;
            return ptr_of_this_method;
        }

        static object get_beginDrage_5(ref object o)
        {
            return ((global::EventSprite)o).beginDrage;
        }
        /// <summary>
        /// Unlike a primitive field, this value is not written into the slot's Value; PushObject
        /// keeps it in __mStack.
        /// </summary>
        static StackObject* CopyToStack_beginDrage_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).beginDrage;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_beginDrage_5(ref object o, object v)
        {
            ((global::EventSprite)o).beginDrage = (global::CallBackPointerEventData)v;
        }
        static StackObject* AssignFromStack_beginDrage_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @beginDrage = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).beginDrage = @beginDrage;
            return ptr_of_this_method;
        }

        static object get_entere_6(ref object o)
        {
            return ((global::EventSprite)o).entere;
        }
        static StackObject* CopyToStack_entere_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::EventSprite)o).entere;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_entere_6(ref object o, object v)
        {
            ((global::EventSprite)o).entere = (global::CallBackPointerEventData)v;
        }
        /// <summary>
        /// A value that CheckCLRTypes cannot turn into CallBackPointerEventData fails at the cast
        /// with InvalidCastException, before entere is written.
        /// </summary>
        static StackObject* AssignFromStack_entere_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::CallBackPointerEventData @entere = (global::CallBackPointerEventData)typeof(global::CallBackPointerEventData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::EventSprite)o).entere = @entere;
            return ptr_of_this_method;
        }



    }
}
