/*
 * Loads prefab assets from Resources, building the path from a name and a ResType through ResPath.
 * Each failure logs an error and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneResMgr : Singleton<SceneResMgr>
{

    GameObject _obj;

    Dictionary<string, GameObject> _gameDic;

    public SceneResMgr()
    {
        _gameDic = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// 获取预制体
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="type">路径类型用于拼接</param>
    /// <returns></returns>
    public GameObject GetPrefab(string name, ResType type)
    {
        // Empty or null names return null without logging.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        //拼接出路径
        string path = ResPath.Instance.GetPath(name,type);

        // Calls the private string overload, so a failed load logs once there and again below.
        GameObject go = GetPrefab(path);


        if (go == null)
        {
            Debug.LogError(string.Format("路径为{0}的资源没有或者配置错误，请检查", path));
            return null;
        }

        return go;
    }

    private GameObject GetPrefab(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        if (go == null)
        {
            Debug.LogError("Resources.Load; " + path + " is NULL!!!");
            return null;
        }
        return go;
    }
}
