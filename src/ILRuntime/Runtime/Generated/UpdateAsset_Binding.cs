/*
 * Lets interpreted ILRuntime code reach the host type UpdateAsset without going through reflection
 * on each access. Register resolves one instance method and four fields once, then hands the
 * AppDomain a delegate for each: a redirection that unpacks interpreter stack slots and calls
 * GetAllFiles directly, and, per field, a boxed getter/setter pair plus a copy/assign pair that
 * works on stack slots. The helpers keep no state of their own and act only on the object and
 * slots they are handed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class UpdateAsset_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on UpdateAsset itself, so an
            // inherited member would not be found; the other flags admit public, non-public,
            // instance and static members alike.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::UpdateAsset);

            // GetMethod picks the overload by this exact array, so the types and their order must
            // match the GetAllFiles signature.
            args = new Type[]{typeof(System.IO.DirectoryInfo), typeof(System.String), typeof(System.Collections.Generic.List<System.String>)};
            method = type.GetMethod("GetAllFiles", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetAllFiles_0);


            // The getter/setter work on boxed objects, while CopyToStack/AssignFromStack move the
            // value directly between the field and an interpreter stack slot.
            field = type.GetField("savePath", flag);
            app.RegisterCLRFieldGetter(field, get_savePath_0);
            app.RegisterCLRFieldSetter(field, set_savePath_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_savePath_0, AssignFromStack_savePath_0);
            field = type.GetField("gameUpdate", flag);
            app.RegisterCLRFieldGetter(field, get_gameUpdate_1);
            app.RegisterCLRFieldSetter(field, set_gameUpdate_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_gameUpdate_1, AssignFromStack_gameUpdate_1);
            field = type.GetField("versionConfig", flag);
            app.RegisterCLRFieldGetter(field, get_versionConfig_2);
            app.RegisterCLRFieldSetter(field, set_versionConfig_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_versionConfig_2, AssignFromStack_versionConfig_2);
            field = type.GetField("SVPath", flag);
            app.RegisterCLRFieldGetter(field, get_SVPath_3);
            app.RegisterCLRFieldSetter(field, set_SVPath_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_SVPath_3, AssignFromStack_SVPath_3);

        }


        /// <summary>
        /// The instance is pushed first and the arguments follow in declaration order, so the slots
        /// are read from the top down: __esp-1 is now, -2 baseDir, -3 diSourceDir and -4 the
        /// instance. Each slot is freed once its value has been read out as an object.
        /// </summary>
        static StackObject* GetAllFiles_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result goes into the lowest consumed slot, the one that held the instance, so
            // the four input slots collapse into a single result slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The value read from the slot passes through CheckCLRTypes for the parameter's
            // declared type before the cast.
            System.Collections.Generic.List<System.String> @now = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.String @baseDir = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.IO.DirectoryInfo @diSourceDir = (System.IO.DirectoryInfo)typeof(System.IO.DirectoryInfo).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            global::UpdateAsset instance_of_this_method = (global::UpdateAsset)typeof(global::UpdateAsset).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The arguments are passed in declaration order, the reverse of the order in which
            // they were read off the stack.
            var result_of_this_method = instance_of_this_method.GetAllFiles(@diSourceDir, @baseDir, @now);

            // PushObject writes the result at __ret, and the pointer it returns becomes the
            // interpreter's new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// o is cast straight to UpdateAsset, so it must hold an UpdateAsset instance.
        /// </summary>
        static object get_savePath_0(ref object o)
        {
            return ((global::UpdateAsset)o).savePath;
        }

        /// <summary>
        /// Same read as get_savePath_0, but the string is written into the slot at __ret and the
        /// pointer past it is returned.
        /// </summary>
        static StackObject* CopyToStack_savePath_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::UpdateAsset)o).savePath;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v is cast directly to string without CheckCLRTypes, unlike AssignFromStack_savePath_0.
        /// </summary>
        static void set_savePath_0(ref object o, object v)
        {
            ((global::UpdateAsset)o).savePath = (System.String)v;
        }

        /// <summary>
        /// Converts the value already at ptr_of_this_method the same way a method argument is
        /// converted, stores it in the field, and hands back the same pointer; the slot is not
        /// freed here.
        /// </summary>
        static StackObject* AssignFromStack_savePath_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @savePath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::UpdateAsset)o).savePath = @savePath;
            return ptr_of_this_method;
        }
        /// <summary>
        /// gameUpdate follows the same pattern as savePath with List&lt;string&gt; in place of
        /// string; the getter returns the field's list reference.
        /// </summary>
        static object get_gameUpdate_1(ref object o)
        {
            return ((global::UpdateAsset)o).gameUpdate;
        }

        static StackObject* CopyToStack_gameUpdate_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::UpdateAsset)o).gameUpdate;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_gameUpdate_1(ref object o, object v)
        {
            ((global::UpdateAsset)o).gameUpdate = (System.Collections.Generic.List<System.String>)v;
        }

        static StackObject* AssignFromStack_gameUpdate_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @gameUpdate = (System.Collections.Generic.List<System.String>)typeof(System.Collections.Generic.List<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::UpdateAsset)o).gameUpdate = @gameUpdate;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Bound like the other fields, typed as VersionConfig, whose FileInfoDict field is bound
        /// by VersionConfig_Binding.
        /// </summary>
        static object get_versionConfig_2(ref object o)
        {
            return ((global::UpdateAsset)o).versionConfig;
        }

        static StackObject* CopyToStack_versionConfig_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::UpdateAsset)o).versionConfig;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_versionConfig_2(ref object o, object v)
        {
            ((global::UpdateAsset)o).versionConfig = (global::VersionConfig)v;
        }

        static StackObject* AssignFromStack_versionConfig_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @versionConfig = (global::VersionConfig)typeof(global::VersionConfig).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::UpdateAsset)o).versionConfig = @versionConfig;
            return ptr_of_this_method;
        }
        /// <summary>
        /// SVPath mirrors savePath: a string field with a direct cast in the setter and
        /// CheckCLRTypes conversion in AssignFromStack.
        /// </summary>
        static object get_SVPath_3(ref object o)
        {
            return ((global::UpdateAsset)o).SVPath;
        }

        static StackObject* CopyToStack_SVPath_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::UpdateAsset)o).SVPath;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SVPath_3(ref object o, object v)
        {
            ((global::UpdateAsset)o).SVPath = (System.String)v;
        }

        static StackObject* AssignFromStack_SVPath_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @SVPath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::UpdateAsset)o).SVPath = @SVPath;
            return ptr_of_this_method;
        }

    }
}
