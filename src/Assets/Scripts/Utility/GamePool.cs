/*
 * Keeps reusable GameObjects grouped by resource path under a pool transform, plus a separate
 * cache of loaded objects keyed by name. An object counts as free while its parent is the pool
 * transform. Pop hands out the first free object in the path's list or clones a new one from
 * Resources. Push reparents an object back and deactivates it. Only paths already in cache can be
 * popped, and Awake publishes the instance and seeds DangerPoint and LockPoint with one inactive
 * clone each.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// PS:使用方式：
///    修改实例化方式为
///    GameObject gs = GamePool.Inst.Pop(entity.ResPathDefine,tr1);
///    IPoolMark pm = gs.GetComponent<IPoolMark>();  
///
///    修改删除方式为
///    GamePool.Inst.Push(entity.ResPathDefine, pm.gameObject);
/// </summary>
public sealed class GamePool : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static GamePool Inst { get; private set; }

    private static GamePool m_inst = null;

    /// <summary>
    /// GC 事件
    /// </summary>
    public event OnPoolGC OnPoolGC;

    /// <summary>
    /// From ResMgr 内存缓存
    /// </summary>
    private Dictionary<string, UnityEngine.Object> memoryCache = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// 使用的缓存集
    /// </summary>
    private Dictionary<string, List<IPoolMark>> instanceCache = new Dictionary<string, List<IPoolMark>>();

    /// <summary>
    /// 缓存所有对象
    /// </summary>
    private Dictionary<string, List<GameObject>> cache = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// 回收时间
    /// </summary>
    private float tick;

    /// <summary>
    /// 缓存池
    /// </summary>
    private Transform pool;

    /// <summary>
    /// Inst stays null until this component wakes.
    /// </summary>
    private void Awake()
    {
        Inst = this;

        InitPool();
    }

    //初始化试管
    private void InitPool()
    {
        // The pool root is a new scene object named GamePool, made only if none is assigned.
        if (pool == null)
        {
            pool = new GameObject("GamePool").transform;
        }

        // Registering these two paths is what lets Pop serve them; Pop returns null for any path
        // not added to cache beforehand.
        cache.Add(EntityDefine.entityDefineDic[EntityType.DangerPoint],new  List<GameObject>() { Clone(EntityDefine.entityDefineDic[EntityType.DangerPoint])});
        cache.Add(EntityDefine.entityDefineDic[EntityType.LockPoint],new  List<GameObject>() {Clone(EntityDefine.entityDefineDic[EntityType.LockPoint])});
    }

    #region GamePool new func
    /// <summary>
    /// 克隆
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private GameObject Clone(string path)
    {
        // Clones start inactive under the pool, so Pop treats them as free until it reparents
        // them.
        var obj =UnityEngine.GameObject.Instantiate( UnityEngine.Resources.Load(path)as UnityEngine.GameObject);
        obj.SetActive(false);
        obj.transform.SetParent(pool,false);
        return obj;
    }

    /// <summary>
    /// 内存缓存对象 from ResMgr1,2
    /// </summary>
    /// <param name="cachePath"></param>
    /// <param name="obj"></param>
    public void PushMemory(string keyName, UnityEngine.Object obj)
    {
        // Null objects and empty keys are ignored, and an existing key keeps its first object.
        if (obj == null || string.IsNullOrEmpty(keyName))
        {
            return;
        }

        if (!memoryCache.ContainsKey(keyName))
        {
            memoryCache.Add(keyName, obj);
        }
    }

    /// <summary>
    /// 取出内存中的对象
    /// </summary>
    /// <param name="cachePath"></param>
    /// <returns></returns>
    public UnityEngine.Object PopMemory(string keyName)
    {
        UnityEngine.Object val = null;
        // An unknown key gives null.
        if (memoryCache.TryGetValue(keyName, out val))
        {
            return val;
        }

        val = null;
        return null;
    }

    public void Push(string name, GameObject obj)
    {
        if (obj != null)
        {
            // Reparenting under pool is what marks the object free for Pop. A name with no list
            // gets a new one holding this object; otherwise the object is not appended, so it is
            // reused only if it is already in that list, as objects from Pop are.
            obj.transform.SetParent(pool);
            obj.SetActive(false);

            if (!cache.ContainsKey(name))
            {
              cache.Add(name,new List<GameObject>() { obj });
            }

        }
    }

    /// <summary>
    /// 所有游戏对象回到试管中
    /// </summary>
    public void AllCollect()
    {
        // Pushes every tracked object back, then drops entries Unity has destroyed, which compare
        // equal to null. Every name here already has a list, so Push never adds to cache while its
        // keys are enumerated.
        foreach (string name in cache.Keys)
        {
            List<GameObject> temp = cache[name];
            temp.ForEach(x => this.Push(name, x));

            // Walks backwards so RemoveAt doesn't shift entries not yet checked.
            for (int i = temp.Count - 1; i >= 0; i--)
            {
                if (temp[i] == null)
                {
                    temp.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 取出游戏对象
    /// </summary>
    /// <param name="name">路径</param>
    /// <param name="parent">父对象</param>
    /// <returns></returns>
    public GameObject Pop(string name, Transform parent)
    {
        if (cache.ContainsKey(name))
        {
            List<GameObject> list = cache[name];
            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = list[i];
                // Objects parented elsewhere are in use, and destroyed ones compare equal to null,
                // so both are passed over.
                if (obj != null && obj.transform.parent == pool)
                {
                    obj.transform.SetParent(parent, false);
                    return obj;
                }
            }

            // With nothing free, a new clone joins the list, so it grows to the peak count in use:
            // with one DangerPoint out, a second Pop clones and the list holds two.
            GameObject newObj = Clone(name);
            newObj.transform.SetParent(parent, false);
            cache[name].Add(newObj);
            return newObj;
        }

        return null;
    }

    #endregion
    #region (废弃)GamePool old func

    /// <summary>
    /// 推入实体对象
    /// PS：自身维护的IPoolMark类型的缓存集可以被回收、释放；而设计者所要求的GameObject类型的缓存集不会被回收或释放。这一点请注意。 
    ///    <see cref="Push(string, GameObject)"/> 
    /// </summary>
    /// <param name="obj"></param>
    [Obsolete("不再使用，此版本实现不了", true)]
    public void Push(string keyName, IPoolMark obj)
    {
        // Marked Obsolete as an error, so calls to this overload fail to compile; it calls OnPush
        // and appends the object to instanceCache.
        if (obj == null || string.IsNullOrEmpty(keyName))
        {
            return;
        }

        obj.OnPush();

        if (!instanceCache.ContainsKey(keyName))
        {
            instanceCache.Add(keyName, new List<IPoolMark>() { obj });
        }
        else
        {
            instanceCache[keyName].Add(obj);
        }
    }

    /// <summary>
    /// 取出对象
    /// </summary>
    /// <returns></returns>
    public GameObject Pop()
    {
        // Always returns null.
        return null;
    }

    #endregion


}

/// <summary>
/// Handler signature for the OnPoolGC event; handlers receive the IPoolMark concerned.
/// </summary>
public delegate void OnPoolGC(IPoolMark obj);
