// Stand-in for the splash-ad view: ad services are not rebuilt here, so Req only says that it was
// asked for an ad and shows none.
using UnityEngine;

public class LocalADUI : MonoBehaviour
{
    public void Req()
    {
        Debug.Log("LocalADUI.Req: splash ad asked for (stand-in, no ad service)");
    }
}
