/*
 * Binds head-portrait textures to UITexture widgets by user id. Each request first registers the
 * widget under that id and blanks it, then fills it from the per-id cache or from a download. The
 * download callback caches the texture and sets it on whichever widget is registered for that id
 * when the callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 头像管理单例
/// </summary>
public class IconModel : Singleton<IconModel>
{
    Dictionary<string, Texture> iconDict;
    Dictionary<string, UITexture> textureDict;
    System.Random random;

    public IconModel()
    {
        Init();
    }
    
    public void Init()
    {
        random = new System.Random();
        iconDict = new Dictionary<string, UnityEngine.Texture>();
        textureDict = new Dictionary<string, UITexture>();
    }

    /// <summary>先设置为空 防止出现图片显示为上一张
    /// 
    /// </summary>
    public void SetHeadTextrueByUrl(ref UITexture uiTex, string url, long userID)
    {
        string uid = userID.ToString();
        setUItextrue(uiTex, uid);
        // A cache hit still goes through textureDict, which setUItextrue has just pointed at
        // uiTex.
        if (iconDict.ContainsKey(uid) && iconDict[uid] != null)
        {
            textureDict[uid].mainTexture = iconDict[uid];
            return;
        }

        if (url != null && url.Length >= 10 && !userID.Equals(0))
        {
            DataManager.instant.DownLoadHead(url, (tex) =>
            {
                SaveAndSetTextrue(uid, tex);
            });
        }
        else
        {
            // User id 0 always requests "system"; other ids with a missing or short url go to
            // RandomIcon with that url.
            if (userID.Equals(0))
            {
                url = "system";
            }
            RandomIcon(url, uid);
        }
    }

    private void setUItextrue(UITexture uiTex,string uid)
    {
        if (textureDict.ContainsKey(uid))
        {
            textureDict[uid] = uiTex;
        }
        else
        {
            textureDict.Add(uid, uiTex);
        }
        textureDict[uid].mainTexture = null;
    }

    private void RandomIcon(string url,string name)
    {
        if (string.IsNullOrEmpty(url))
        {
            // Next(1, 53) excludes 53, so the name is a number from 1 to 52.
            url = random.Next(1, 53).ToString();
        }
        DataManager.instant.DownLoadHead(url,(tex) =>
        {
            SaveAndSetTextrue(name, tex);
        });
    }

    public void LoadAssetCallBack(string name,Texture tex)
    {
        SaveAndSetTextrue(name, tex);
    }

    private void SaveAndSetTextrue(string name,Texture tex)
    {
        if (!iconDict.ContainsKey(name))
        {
            iconDict.Add(name, tex);
        }
        else
        {
            iconDict[name] = tex;
        }
        // The name must already be registered in textureDict, which only setUItextrue does;
        // otherwise this lookup throws.
        textureDict[name].mainTexture = iconDict[name];
    }
}
