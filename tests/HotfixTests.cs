/*
 * Checks that a local launch starts the ILRuntime hotfix, and that the CLR bindings registered on
 * ILManager.appdomain move values correctly. The tests launch as the editor with local scripts,
 * copying HotFix.dll into streamingAssets unless told not to. They then take field getters,
 * setters and method redirections from the appdomain maps and call them on a stackalloc'd
 * StackObject array through a fresh interpreter. Arguments are pushed from slot 0 upward, each
 * call receives the pointer just past the last one, and results are read back from slot 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using UnityEngine;
using Xunit;

public unsafe class HotfixTests
{
    /// <summary>
    /// The copy runs inside setup, after Launch has created the new streamingAssets folder and
    /// before GameManager wakes.
    /// </summary>
    static GameManager LaunchLocal(bool withHotfix = true)
    {
        return Host.Launch(g =>
        {
            g.useLocalScript = g.useLocalPrefable = true;
            if (withHotfix)
                File.Copy(Path.Combine(AppContext.BaseDirectory, "HotFix.dll"), Path.Combine(Application.streamingAssetsPath, "HotFix.dll"));
        }, platform: RuntimePlatform.WindowsEditor);
    }

    [Fact]
    public void LocalScriptSkipsTheUpdateAndStartsTheLocalHotfix()
    {
        var gm = LaunchLocal();
        Assert.True(Host.Run(() => Host.Logged("HotFix.Main.Start")));
        // A null savePath and no download log show that the update step was skipped.
        Assert.Null(gm.updateAsset.savePath);
        Assert.False(Host.Logged("开始下载版本文件"));
    }

    [Fact]
    public void MissingHotfixIsLoggedAndTheLoopGoesOn()
    {
        LaunchLocal(false);
        // Without the dll an error is logged and the 0.5 s run times out, yet more than five
        // frames pass, so the loop keeps going.
        int frame = Time.frameCount;
        Assert.False(Host.Run(() => false, 0.5f));
        Assert.True(Host.Logged("热更脚本不存在", LogType.Error));
        Assert.True(Time.frameCount > frame + 5);
    }

    [Fact]
    public void EveryBindingClassWorksThroughTheStack()
    {
        var gm = LaunchLocal();
        Assert.True(Host.Run(() => Host.Logged("HotFix.Main.Start")));
        var app = ILManager.appdomain;
        var intp = new ILIntepreter(app);
        var mStack = intp.mStack;
        // Eight slots are enough; the largest call here pushes four arguments.
        StackObject* stack = stackalloc StackObject[8];

        // GameManager: ins and isShowLog read the live values, updateAsset is assigned.
        object target = null;
        // The getter for the static ins field takes no target and pushes the value into slot 0;
        // Free releases that slot's object before it is reused.
        Copy(typeof(GameManager), "ins")(ref target, intp, stack, mStack);
        Assert.Same(gm, StackObject.ToObject(stack, app, mStack));
        intp.Free(stack);
        target = gm;
        gm.isShowLog = true;
        Copy(typeof(GameManager), "isShowLog")(ref target, intp, stack, mStack);
        // A bool is pushed as an Integer holding 1.
        Assert.Equal((ObjectTypes.Integer, 1), (stack->ObjectType, stack->Value));
        var other = new GameObject("other").AddComponent<UpdateAsset>();
        ILIntepreter.PushObject(stack, mStack, other);
        // The setter reads the value from the slot and writes it into the target's field.
        Assign(typeof(GameManager), "updateAsset")(ref target, intp, stack, mStack);
        Assert.Same(other, gm.updateAsset);
        intp.Free(stack);

        // GameManager.SetApplicationBrightnessTo reaches the device with the pushed value.
        ILIntepreter.PushObject(ILIntepreter.PushObject(stack, mStack, gm), mStack, 0.25f);
        // The instance goes first, then the float, and the redirection is given the pointer two
        // slots up.
        Redirect(typeof(GameManager), "SetApplicationBrightnessTo")(intp, stack + 2, mStack, null, false);
        Assert.Contains("getAttributes.set screenBrightness(0.25)", AndroidJavaObject.calls);

        // FileVersionInfo.Size keeps a long in one slot.
        object info = new FileVersionInfo();
        // 123456789012 does not fit an int, so the round trip checks that the full long survives a
        // single slot.
        ILIntepreter.PushObject(stack, mStack, 123456789012L);
        Assign(typeof(FileVersionInfo), "Size")(ref info, intp, stack, mStack);
        Assert.Equal(123456789012L, ((FileVersionInfo)info).Size);
        Copy(typeof(FileVersionInfo), "Size")(ref info, intp, stack + 1, mStack);
        Assert.Equal(123456789012L, StackObject.ToObject(stack + 1, app, mStack));

        // DebugInfo.AddMsInfo computes from the pushed seconds.
        var debugInfo = gm.GetComponent<DebugInfo>();
        ILIntepreter.PushObject(ILIntepreter.PushObject(stack, mStack, debugInfo), mStack, 0.05f);
        // 0.05 s gives an nowMs of 50.
        Redirect(typeof(DebugInfo), "AddMsInfo")(intp, stack + 2, mStack, null, false);
        Assert.Equal(50f, typeof(DebugInfo).GetField("nowMs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(debugInfo));

        // Random.Range, both overloads.
        ILIntepreter.PushObject(ILIntepreter.PushObject(stack, mStack, 2f), mStack, 3f);
        // Overloads need parameter types. The float result is read by reinterpreting the Value
        // bits, and Range(7, 8) on ints excludes 8, so it always gives 7.
        Redirect(typeof(UnityEngine.Random), "Range", typeof(float), typeof(float))(intp, stack + 2, mStack, null, false);
        Assert.Equal(ObjectTypes.Float, stack->ObjectType);
        Assert.InRange(*(float*)&stack->Value, 2f, 3f);
        ILIntepreter.PushObject(ILIntepreter.PushObject(stack, mStack, 7), mStack, 8);
        Redirect(typeof(UnityEngine.Random), "Range", typeof(int), typeof(int))(intp, stack + 2, mStack, null, false);
        Assert.Equal(7, stack->Value);

        // UpdateAsset.GetAllFiles lists a folder, subfolders after files.
        var dir = Host.NewDir();
        Directory.CreateDirectory(Path.Combine(dir, "a"));
        File.WriteAllText(Path.Combine(dir, "a", "b.txt"), "b");
        File.WriteAllText(Path.Combine(dir, "c.txt"), "c");
        // Four arguments: the instance, the folder, an empty prefix and a null list. The result
        // list in slot 0 holds the top-level file before the subfolder's file, joined with a
        // slash.
        var p = ILIntepreter.PushObject(ILIntepreter.PushObject(stack, mStack, other), mStack, new DirectoryInfo(dir));
        ILIntepreter.PushObject(ILIntepreter.PushObject(p, mStack, ""), mStack, null);
        Redirect(typeof(UpdateAsset), "GetAllFiles")(intp, stack + 4, mStack, null, false);
        Assert.Equal(new List<string> { "c.txt", "a/b.txt" }, StackObject.ToObject(stack, app, mStack));
        intp.Free(stack);

        // VersionConfig.FileInfoDict is pushed by reference.
        object config = new VersionConfig();
        // Same instance back, so the getter pushes a reference, not a copy.
        Copy(typeof(VersionConfig), "FileInfoDict")(ref config, intp, stack, mStack);
        Assert.Same(((VersionConfig)config).FileInfoDict, StackObject.ToObject(stack, app, mStack));
        intp.Free(stack);

        // EventSprite.drage and EventSpriteOfClick.clicke are assigned and then called.
        int calls = 0;
        CallBackPointerEventData back = e => calls++;
        var sprite = new GameObject("sprite");
        object es = sprite.AddComponent<EventSprite>(), esc = sprite.AddComponent<EventSpriteOfClick>();
        ILIntepreter.PushObject(stack, mStack, back);
        // One pushed delegate is assigned to both fields, so the two events produce two calls.
        Assign(typeof(EventSprite), "drage")(ref es, intp, stack, mStack);
        Assign(typeof(EventSpriteOfClick), "clicke")(ref esc, intp, stack, mStack);
        ((EventSprite)es).OnDrag(null);
        ((EventSpriteOfClick)esc).OnPointerClick(null);
        Assert.Equal(2, calls);
    }

    static ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate Copy(Type type, string field)
    {
        // Each map entry pairs the getter that copies a field onto the stack (Key) with the setter
        // that assigns it from the stack (Value).
        return ILManager.appdomain.FieldBindingMap[type.GetField(field)].Key;
    }

    static ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate Assign(Type type, string field)
    {
        return ILManager.appdomain.FieldBindingMap[type.GetField(field)].Value;
    }

    static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate Redirect(Type type, string method, params Type[] args)
    {
        // GetMethod by name alone throws AmbiguousMatchException on overloads, hence the optional
        // parameter types.
        var m = args.Length == 0 ? type.GetMethod(method) : type.GetMethod(method, args);
        return ILManager.appdomain.RedirectMap[m];
    }
}
