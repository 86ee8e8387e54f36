/*
 * Connects the host DebugInfo type to the ILRuntime interpreter. Register finds AddMsInfo(float)
 * and the static field ins by reflection and gives the domain a delegate for each. The method
 * delegate reads its arguments straight off the interpreter's evaluation stack. The field
 * delegates serve two paths: boxed get and set of ins, and pushing ins onto the stack or assigning
 * it from a stack slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class DebugInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookup to members declared on DebugInfo itself, so inherited
            // members with the same name are not matched.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;

            Type[] args;
            Type type = typeof(global::DebugInfo);
            args = new Type[]{typeof(System.Single)};
            // The exact parameter-type array selects the overload that takes one float.
            method = type.GetMethod("AddMsInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, AddMsInfo_0);

            field = type.GetField("ins", flag);
            app.RegisterCLRFieldGetter(field, get_ins_0);
            app.RegisterCLRFieldSetter(field, set_ins_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ins_0, AssignFromStack_ins_0);


        }

        static StackObject* AddMsInfo_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The call consumes two slots, the instance below the float argument, so the result
            // pointer is esp minus 2; for a void method nothing is written there.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The float's raw bits sit in the slot's Value field, so they are reinterpreted
            // through a pointer cast, not numerically converted.
            System.Single @ms = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::DebugInfo instance_of_this_method = (global::DebugInfo)typeof(global::DebugInfo).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.AddMsInfo(@ms);

            return __ret;
        }


        static object get_ins_0(ref object o)
        {
            return global::DebugInfo.ins;
        }
        static StackObject* CopyToStack_ins_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::DebugInfo.ins;
            object obj_result_of_this_method = result_of_this_method;
            // An adaptor wrapping a script object is pushed as its ILInstance, so interpreted code
            // gets its own object back.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ins_0(ref object o, object v)
        {
            global::DebugInfo.ins = (global::DebugInfo)v;
        }
        /// <summary>
        /// Stores the slot's converted object into ins and returns the same pointer.
        /// </summary>
        static StackObject* AssignFromStack_ins_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::DebugInfo.ins = (global::DebugInfo)typeof(global::DebugInfo).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }
    }
}
