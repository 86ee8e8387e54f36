/*
 * Lets interpreted code call both overloads of UnityEngine.Random.Range without reflection at call
 * time. Register looks up each overload by exact parameter types and maps it to a handler. Each
 * handler takes its two arguments from the top of the interpreter stack, calls Range, and puts the
 * result where the first argument was.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Runtime.Generated;
using UnityEngine;   

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class UnityEngine_Random_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // These flags limit the lookup to public static methods declared on Random itself.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.Random);

            args = new Type[] {typeof(float),typeof(float)};
            method = type.GetMethod("Range", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Range_0);
            args = new Type[] { typeof(int), typeof(int) };
            method = type.GetMethod("Range", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Range_1);
        }

        static StackObject* Range_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The first argument sits two slots below esp and the second one slot below, so the
            // result overwrites the first argument's slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // Float arguments are held as raw bits in the Value field, so a pointer cast reads
            // them instead of a numeric conversion.
            var result_of_this_method = UnityEngine.Random.Range(*(float*)&ILIntepreter.Minus(__esp, 2)->Value, *(float*)&ILIntepreter.Minus(__esp, 1)->Value);

            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            // Returning one past the result leaves the stack one slot shorter: two arguments in,
            // one value out.
            return __ret + 1;
        }

        static StackObject* Range_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            // Integer arguments are stored directly in Value, so a plain cast recovers them.
            var result_of_this_method = UnityEngine.Random.Range((int)ILIntepreter.Minus(__esp, 2)->Value, (int)ILIntepreter.Minus(__esp, 1)->Value);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
    }
}
