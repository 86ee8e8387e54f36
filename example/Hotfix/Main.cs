using UnityEngine;

namespace HotFix
{
    /// <summary>The hot-fix entry that ILManager invokes once the update is done.</summary>
    public static class Main
    {
        public static void Start()
        {
            Debug.Log("HotFix.Main.Start: hot-fix scripts running, GameManager.ins.isShowLog = " + GameManager.ins.isShowLog);
        }
    }
}
