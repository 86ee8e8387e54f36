/*
 * Describes a version manifest: per-file MD5 and size entries in a string-keyed dictionary, and
 * EndInit sums every entry's Size into TotalSize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Object = System.Object;

public class FileVersionInfo
{
    public string File;
    public string MD5;
    public long Size;
}

public class VersionConfig
{
    public string targetVersion = GameManager.localVersion;
    public string minVersion = GameManager.MinVersion;
    public Dictionary<string, FileVersionInfo> FileInfoDict = new Dictionary<string, FileVersionInfo>();
    
    public long TotalSize;

    public void EndInit()
    {
        foreach (FileVersionInfo fileVersionInfo in this.FileInfoDict.Values)
        {
            // TotalSize is never reset here, so each extra call to EndInit adds all the sizes
            // again.
            TotalSize += fileVersionInfo.Size;
        }
    }
}
