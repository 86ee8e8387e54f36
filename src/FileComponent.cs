using UnityEngine;

public class FileComponent
{
    public static string GetStreamingAssets(string path, bool ifwwwLoad)
    {
        string retVal = "";
        if (ifwwwLoad)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
              retVal="file://" + Application.streamingAssetsPath + "/" + path;
            }
            else
            {
                retVal = Application.streamingAssetsPath + "/" + path;
            }
        }
        else
        {
            // When ifwwwLoad is false, the method returns an empty string.
            Debug.Log("现在并不支持通过File类去访问 如果发现可以的同学,请告诉我哦");
        }

        return retVal;
    }

    public static string GetPersistentdatapath(string path, bool ifwwwLoad)
    {
        string retVal = "";
        if (ifwwwLoad)
        {
            retVal = "file://" + Application.persistentDataPath + "/" + path;
        }
        else
        {
            retVal = Application.persistentDataPath + "/" + path;
        }

        return retVal;
    }
}
