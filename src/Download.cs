/*
 * Downloads a URL to a file on a worker thread, with optional resume, and reports the outcome
 * through a three-state isDone for coroutine callers. Down resets the state, deletes any old file
 * unless resuming is allowed, creates the folder and starts the thread. The thread writes chunks,
 * updates nowLength and progress, and sets isDone to 1 or -1 before calling the matching callback.
 * WaitDown waits on that flag, and GetText reads the finished file as UTF-8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using UnityEngine;

public partial class DownLoad
{
    public float progress { get; private set; }
    public long nowLength { get; private set; }
    /// <summary>
    /// 0 while running, 1 on success, -1 on failure. WaitDown waits for it to leave 0.
    /// </summary>
    public int isDone { get; private set; }

    private bool isStop = false;
    private Thread thread;
    string savePath;
    string error;
    string txt;
    /// <summary>
    /// 下载资源
    /// </summary>
    /// <param name="url">下载地址</param>
    /// <param name="savePath">下载存储地址</param>
    public void Down(string url, string savePath, Action callBack, Action errorBack, bool canContinue = false)
    {

        isStop = false;
        progress = 0;
        isDone = 0;
        thread = null;
        this.savePath = savePath;
        txt = null;
        error = null;
        string parentPath = Directory.GetParent(savePath).FullName;

        // Without canContinue, any earlier file is deleted, so the download starts from byte zero
        // instead of resuming.
        if (!canContinue)
        {
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }
        }

        if (!Directory.Exists(parentPath))//判断父级目录是否存在，不存在这创建
        {
            Debug.Log("创建父级目录 " + parentPath);
            Directory.CreateDirectory(parentPath);
        }

        thread = new Thread(() =>
        {
            FileStream fs = new FileStream(savePath, FileMode.OpenOrCreate, FileAccess.Write);
            nowLength = fs.Length;
            // The current time is appended as a query string, so the URL differs from earlier
            // calls and an HTTP cache keyed on the URL does not match it.
            long total = GetLength(url + "?" + DateTime.Now);
            if (nowLength < total)
            {
                fs.Seek(nowLength, SeekOrigin.Begin);  //从已存在的文件的字节开始写入

                try
                {
                    HttpWebRequest Myrq = HttpWebRequest.Create(url + "?" + DateTime.Now) as HttpWebRequest;
                    Myrq.AllowAutoRedirect = true;
                    // Range request from the bytes already on disk. Together with the seek above,
                    // the new bytes are appended after them.
                    Myrq.AddRange((int)nowLength);  //设置远程文件下载时的断点
                    System.IO.Stream st = Myrq.GetResponse().GetResponseStream();  //获取可读的流        
                    byte[] by = new byte[1024 * 16];
                    int osize = st.Read(by, 0, by.Length);  //返回读到缓冲区的字节数
                    while (osize > 0)
                    {
                        if (isStop) break;
                        fs.Write(by, 0, osize);   //将读到的字节写入创建的指定文件
                        nowLength += osize;
                        progress = (float)nowLength / (float)total;
                        osize = st.Read(by, 0, by.Length);
                    }
                    st.Close();
                    st.Dispose();
                }
                catch (Exception e)  // 请求或读取出错：下面关闭文件，进度不足则回调出错
                {
                    Debug.LogError("下载出错  " + e);
                }
            }
            else
            {
                if (total != -1)
                {
                    progress = 1;
                }
                else if (total == -1)
                {
                    progress = 0;
                }
            }
            fs.Close();
            fs.Dispose();

            // Both callbacks run on this worker thread, not on the Unity main thread.
            if (progress == 1)
            {
                isDone = 1;
                if (callBack != null)
                    callBack();
            }
            else
            {
                isDone = -1;
                Debug.LogError("下载出错  " + progress);
                if (errorBack != null)
                    errorBack();
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Yields at each fixed-update step until the worker sets isDone. isDone is set just before the
    /// callback is invoked.
    /// </summary>
    public IEnumerator WaitDown(string url, string savePath, Action callBack, Action errorBack, bool canContinue = false)
    {
        Down(url, savePath, callBack, errorBack, canContinue);
        while (isDone == 0)
        {
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Reads the whole saved file once and caches the UTF-8 text until the next Down. An
    /// IOException is logged and returns null.
    /// </summary>
    public string GetText()
    {
        try
        {
            if (txt == null)
            {
                FileStream sa = new FileStream(savePath, FileMode.Open);
                byte[] bb = new byte[sa.Length];
                sa.Read(bb, 0, (int)sa.Length);
                sa.Close();
                txt = Encoding.UTF8.GetString(bb);
            }
            return txt;
        }
        catch (IOException e)
        {
            Debug.Log("读取失败 " + e);
            return null;
        }
    }

    public void Close()
    {
        isStop = true;
    }
}
