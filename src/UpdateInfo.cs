/*
 * Update text, maintenance notice and play flag for the update flow.
 */
using UnityEngine;
using UnityEngine.Networking;


public class UpdateInfo
{
    public string upInfo = "每次更新的内容";

    public string notice = "服务器维护中，维护时间：6：00 - 8：00";
    public int canPlay = 1;//=1可以进入游戏   =0停服进入则显示notice的内容
}
