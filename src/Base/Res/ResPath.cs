using UnityEngine;
/// <summary>
/// 资源加载类
/// </summary>
public class ResPath : Singleton<ResPath>
{

    //地图路径
    public static string Map = "Prefabs/Entity/ArtScene/";
    //建筑路径
    public static string Build = "Prefabs/Entity/Build/";
    //兵种路径
    public static string Units = "Prefabs/Entity/Units/";

    //其他路径
    public static string other = "Prefabs/Other/";
    /// <summary>
    /// 获取地图
    /// </summary>
    /// <param name="id">图片ID</param>
    public string GetMap(string name)
    {
        return Map + name;
    }

    /// <summary>
    /// 获取建筑帮助图
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetBuild(string name)
    {
        return Build + name;
    }

    /// <summary>
    /// 获取兵种帮助图
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetUnit(string name)
    {
        return Units + name;
    }

    /// <summary>
    /// 根据参数获取其他路径
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetOther(string name)
    {
        return other + name;
    }

    /// <summary>
    /// 根据类型获取图片路径
    /// </summary>
    /// <param name="name"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetPath(string name, ResType type)
    {
        switch (type)
        {
            case ResType.Map:
                return GetMap(name);
            case ResType.other:
                return GetOther(name);
            default:
                return string.Empty;
        }
    }
}
