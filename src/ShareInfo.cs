using UnityEngine;

/// <summary>
/// Only logs an empty line at start; Update does nothing.
/// </summary>
public class ShareInfo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log("");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
