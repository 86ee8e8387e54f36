/*
 * Serializable container for a WeChat token response; every field, expires_in included, is a
 * string.
 */
using System;
using UnityEngine;

/// <summary>
/// 微信token保存数据
/// </summary>
[Serializable]
public class WeChatData
{
    public string access_token;
    public string expires_in;
    public string refresh_token;
    public string openid;
    public string scope;
}
