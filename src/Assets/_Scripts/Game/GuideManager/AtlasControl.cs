/*
 * Holds a list of UIAtlas references and returns the first non-null entry whose name matches
 * exactly. Null entries are skipped, and a null or empty list or no match yields null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 保存图集的脚本
/// </summary>
public class AtlasControl : MonoBehaviour 
{
    public List<UIAtlas> atlas = new List<UIAtlas>();

    /// <summary>
    /// 获取指定名字的图集
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public UIAtlas GetAtlas(string name) {
        if (atlas == null || atlas.Count <= 0)
            return null;
        
        for(int i=0;i<atlas.Count;i++){
            if(atlas[i] != null && atlas[i].name == name) {
                return atlas[i];
            }
        }
        return null;
    }
}
