/*
 * Lets interpreted ILRuntime script code use GameManager's members directly instead of going
 * through reflection. Register looks up two methods and eight fields by reflection and hands the
 * domain a delegate for each. The method wrappers pop their arguments off the interpreter's stack,
 * call the real member and return the stack position the call leaves behind. Each field gets two
 * pairs of accessors: a getter and setter that work on boxed objects, and a CopyToStack and
 * AssignFromStack pair that read and write interpreter stack slots directly. The static fields ins
 * and ShareAddress ignore the instance argument o in all their accessors.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using ILRuntime;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class GameManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Public, NonPublic, Instance and Static are combined so that one flag set finds the
            // static members (SelectObj, ins, ShareAddress) as well as the instance ones, whatever
            // their visibility.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::GameManager);

            // The exact parameter-type array picks one overload, so only SelectObj(GameObject) is
            // redirected and any other overload keeps its normal handling.
            args = new Type[]{typeof(UnityEngine.GameObject)};
            method = type.GetMethod("SelectObj", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SelectObj_0);

            args = new Type[]{typeof(System.Single)};
            method = type.GetMethod("SetApplicationBrightnessTo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetApplicationBrightnessTo_1);


            // Each field is registered three ways: a boxed getter, a boxed setter, and a
            // stack-level copy and assign pair that skips boxing.
            field = type.GetField("ins", flag);
            app.RegisterCLRFieldGetter(field, get_ins_0);
            app.RegisterCLRFieldSetter(field, set_ins_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ins_0, AssignFromStack_ins_0);
            field = type.GetField("isShowLog", flag);
            app.RegisterCLRFieldGetter(field, get_isShowLog_1);
            app.RegisterCLRFieldSetter(field, set_isShowLog_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_isShowLog_1, AssignFromStack_isShowLog_1);
            field = type.GetField("updateBack", flag);
            app.RegisterCLRFieldGetter(field, get_updateBack_2);
            app.RegisterCLRFieldSetter(field, set_updateBack_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_updateBack_2, AssignFromStack_updateBack_2);
            field = type.GetField("useLocalPrefable", flag);
            app.RegisterCLRFieldGetter(field, get_useLocalPrefable_3);
            app.RegisterCLRFieldSetter(field, set_useLocalPrefable_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_useLocalPrefable_3, AssignFromStack_useLocalPrefable_3);
            field = type.GetField("useLocalIP", flag);
            app.RegisterCLRFieldGetter(field, get_useLocalIP_4);
            app.RegisterCLRFieldSetter(field, set_useLocalIP_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_useLocalIP_4, AssignFromStack_useLocalIP_4);
            field = type.GetField("phoneType", flag);
            app.RegisterCLRFieldGetter(field, get_phoneType_5);
            app.RegisterCLRFieldSetter(field, set_phoneType_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_phoneType_5, AssignFromStack_phoneType_5);
            field = type.GetField("ShareAddress", flag);
            app.RegisterCLRFieldGetter(field, get_ShareAddress_6);
            app.RegisterCLRFieldSetter(field, set_ShareAddress_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_ShareAddress_6, AssignFromStack_ShareAddress_6);
            field = type.GetField("updateAsset", flag);
            app.RegisterCLRFieldGetter(field, get_updateAsset_7);
            app.RegisterCLRFieldSetter(field, set_updateAsset_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_updateAsset_7, AssignFromStack_updateAsset_7);


        }


        /// <summary>
        /// Wraps the static SelectObj. Its only argument sits in the top slot at __esp - 1, and
        /// __ret is that same slot because a void call pushes nothing back. For example, with __esp
        /// at slot 10 the argument is read from slot 9 and 9 is returned, which pops exactly one
        /// slot.
        /// </summary>
        static StackObject* SelectObj_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // ToObject resolves the slot through the managed object list __mStack, and
            // CheckCLRTypes converts the result to the CLR GameObject type before the cast.
            UnityEngine.GameObject @obj = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed after its value has been copied out, so the object list no longer
            // holds the reference once the call runs.
            __intp.Free(ptr_of_this_method);

            global::GameManager.SelectObj(@obj);

            return __ret;
        }

        /// <summary>
        /// Wraps the instance method: the receiver is at __esp - 2 and the float argument at __esp
        /// - 1. __ret is __esp - 2, so both slots are popped and nothing is pushed. With __esp at
        /// 10, Brightness comes from slot 9, the GameManager comes from slot 8, and 8 is returned.
        /// </summary>
        static StackObject* SetApplicationBrightnessTo_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A float is stored inline in the slot's integer Value field, so its bits are
            // reinterpreted in place rather than read from __mStack, and the slot needs no Free.
            System.Single @Brightness = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::GameManager instance_of_this_method = (global::GameManager)typeof(global::GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Only the receiver slot refers into __mStack, so it is the only one freed.
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetApplicationBrightnessTo(@Brightness);

            return __ret;
        }



        /// <summary>
        /// ins is static, so o is ignored and the shared value is returned.
        /// </summary>
        static object get_ins_0(ref object o)
        {
            return global::GameManager.ins;
        }

        /// <summary>
        /// If the stored value is a CrossBindingAdaptorType, its ILInstance is pushed instead, so
        /// script code gets back its own script object rather than the adaptor that wraps it. Any
        /// other value, null included, is pushed as it is.
        /// </summary>
        static StackObject* CopyToStack_ins_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::GameManager.ins;
            object obj_result_of_this_method = result_of_this_method;
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ins_0(ref object o, object v)
        {
            // The cast throws InvalidCastException for a non-null value that is not a GameManager,
            // while null passes through and clears the field.
            global::GameManager.ins = (global::GameManager)v;
        }

        static StackObject* AssignFromStack_ins_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::GameManager.ins = (global::GameManager)typeof(global::GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        /// <summary>
        /// Instance field: o must be the GameManager whose field is being read.
        /// </summary>
        static object get_isShowLog_1(ref object o)
        {
            return ((global::GameManager)o).isShowLog;
        }

        static StackObject* CopyToStack_isShowLog_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).isShowLog;
            // Booleans travel on the interpreter stack as Integer slots holding 1 or 0. The return
            // value is the next free slot, one past the slot just written.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing throws if v is not a boxed bool, and throws NullReferenceException if v is
        /// null.
        /// </summary>
        static void set_isShowLog_1(ref object o, object v)
        {
            ((global::GameManager)o).isShowLog = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_isShowLog_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only a Value of exactly 1 reads as true, so 0, or any other number such as 2, sets
            // the field to false.
            System.Boolean @isShowLog = ptr_of_this_method[0].Value == 1;
            ((global::GameManager)o).isShowLog = isShowLog;
            return ptr_of_this_method;
        }

        static object get_updateBack_2(ref object o)
        {
            return ((global::GameManager)o).updateBack;
        }

        /// <summary>
        /// updateBack is pushed as it is, with no adaptor check, unlike the ins and updateAsset
        /// fields.
        /// </summary>
        static StackObject* CopyToStack_updateBack_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).updateBack;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_updateBack_2(ref object o, object v)
        {
            ((global::GameManager)o).updateBack = (System.Action)v;
        }

        static StackObject* AssignFromStack_updateBack_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The delegate is taken from __mStack and converted with CheckCLRTypes before the cast
            // to Action, so a null slot leaves the field null.
            System.Action @updateBack = (System.Action)typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::GameManager)o).updateBack = updateBack;
            return ptr_of_this_method;
        }

        static object get_useLocalPrefable_3(ref object o)
        {
            return ((global::GameManager)o).useLocalPrefable;
        }

        static StackObject* CopyToStack_useLocalPrefable_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).useLocalPrefable;
            // Uses the same 1/0 Integer encoding as isShowLog, and also returns the slot after the
            // one written.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_useLocalPrefable_3(ref object o, object v)
        {
            ((global::GameManager)o).useLocalPrefable = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_useLocalPrefable_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // True only when the slot holds exactly 1.
            System.Boolean @useLocalPrefable = ptr_of_this_method[0].Value == 1;
            ((global::GameManager)o).useLocalPrefable = useLocalPrefable;
            return ptr_of_this_method;
        }

        static object get_useLocalIP_4(ref object o)
        {
            return ((global::GameManager)o).useLocalIP;
        }

        static StackObject* CopyToStack_useLocalIP_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).useLocalIP;
            // Uses the same 1/0 Integer encoding and returns __ret + 1.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        static void set_useLocalIP_4(ref object o, object v)
        {
            ((global::GameManager)o).useLocalIP = (System.Boolean)v;
        }

        static StackObject* AssignFromStack_useLocalIP_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Any Value other than 1 stores false.
            System.Boolean @useLocalIP = ptr_of_this_method[0].Value == 1;
            ((global::GameManager)o).useLocalIP = useLocalIP;
            return ptr_of_this_method;
        }

        static object get_phoneType_5(ref object o)
        {
            return ((global::GameManager)o).phoneType;
        }

        /// <summary>
        /// The PhoneType value is pushed through PushObject and not as an inline integer, so it
        /// goes through the object path like the reference fields.
        /// </summary>
        static StackObject* CopyToStack_phoneType_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).phoneType;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unboxing to PhoneType throws if v is null or of another type.
        /// </summary>
        static void set_phoneType_5(ref object o, object v)
        {
            ((global::GameManager)o).phoneType = (global::PhoneType)v;
        }

        static StackObject* AssignFromStack_phoneType_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes turns whatever the slot resolves to into a PhoneType before it is
            // unboxed.
            global::PhoneType @phoneType = (global::PhoneType)typeof(global::PhoneType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::GameManager)o).phoneType = phoneType;
            return ptr_of_this_method;
        }

        /// <summary>
        /// ShareAddress is static, so o is ignored.
        /// </summary>
        static object get_ShareAddress_6(ref object o)
        {
            return global::GameManager.ShareAddress;
        }

        static StackObject* CopyToStack_ShareAddress_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::GameManager.ShareAddress;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ShareAddress_6(ref object o, object v)
        {
            // A null v stores null, and a non-string value throws InvalidCastException.
            global::GameManager.ShareAddress = (System.String)v;
        }

        static StackObject* AssignFromStack_ShareAddress_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The string is read through __mStack like any other reference value.
            global::GameManager.ShareAddress = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }

        static object get_updateAsset_7(ref object o)
        {
            return ((global::GameManager)o).updateAsset;
        }

        /// <summary>
        /// Applies the same adaptor unwrapping as ins, so a script-side UpdateAsset comes back as
        /// its script instance.
        /// </summary>
        static StackObject* CopyToStack_updateAsset_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::GameManager)o).updateAsset;
            object obj_result_of_this_method = result_of_this_method;
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_updateAsset_7(ref object o, object v)
        {
            ((global::GameManager)o).updateAsset = (global::UpdateAsset)v;
        }

        static StackObject* AssignFromStack_updateAsset_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot value is converted with CheckCLRTypes and then cast to UpdateAsset before
            // being stored on the GameManager in o.
            global::UpdateAsset @updateAsset = (global::UpdateAsset)typeof(global::UpdateAsset).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::GameManager)o).updateAsset = updateAsset;
            return ptr_of_this_method;
        }




    }
}
