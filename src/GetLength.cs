using System;
using System.Net;

public partial class Downloader
{
    /// <summary>The remote file's length from a HEAD request, -1 where it is missing or unreachable.</summary>
    public static long GetLength(string url)
    {
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            request.Timeout = 10000;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                return response.ContentLength;
            }
        }
        catch (Exception)
        {
            return -1;
        }
    }
}

public partial class DownLoad
{
    /// <summary>The remote file's length, -1 where it is missing or unreachable.</summary>
    public static long GetLength(string url)
    {
        return Downloader.GetLength(url);
    }
}
