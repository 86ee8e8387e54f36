using System.IO;
using UnityEngine;

/// <summary>
/// Starts the hot-fix scripts: loads HotFix.dll (with HotFix.pdb where present) from UpdateAsset's
/// savePath, or from StreamingAssets when useLocalScript is on, into an ILRuntime AppDomain,
/// registers the generated bindings and invokes the entry HotFix.Main.Start().
/// </summary>
public class ILManager : MonoBehaviour
{
    public const string assemblyName = "HotFix";
    public const string entryType = "HotFix.Main";
    public const string entryMethod = "Start";

    public static ILRuntime.Runtime.Enviorment.AppDomain appdomain;

    void Start()
    {
        string dir = GameManager.ins.useLocalScript ? Application.streamingAssetsPath : GameManager.ins.updateAsset.savePath;
        string dllPath = dir + "/" + assemblyName + ".dll";
        string pdbPath = dir + "/" + assemblyName + ".pdb";
        if (!File.Exists(dllPath))
        {
            Debug.LogError("热更脚本不存在 " + dllPath);
            return;
        }
        Debug.Log("加载热更脚本 " + dllPath);
        appdomain = new ILRuntime.Runtime.Enviorment.AppDomain();
        using (FileStream dll = File.OpenRead(dllPath))
        using (FileStream pdb = File.Exists(pdbPath) ? File.OpenRead(pdbPath) : null)
        {
            appdomain.LoadAssembly(dll, pdb);
        }
        ILRuntime.Runtime.Generated.CLRBindings.Initialize(appdomain);
        appdomain.Invoke(entryType, entryMethod, null);
    }
}
