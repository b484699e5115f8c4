/*
 * Loads assets from Resources and instantiates them. AsyncLoad waits one frame, then loads
 * synchronously and passes the result to the callback.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourcesManager : Singleton<ResourcesManager>
{
    public Object Load(string path)
    {
        return Resources.Load(path);
    }

    public IEnumerator AsyncLoad(string path, Action<Object> callback)
    {
        yield return null;
        callback(Load(path));
    }

    public GameObject InstantiateObject(GameObject prefab)
    {
        return Object.Instantiate(prefab);
    }

    public GameObject InstantiateGameObject(string path)
    {
        // The path must name a GameObject asset, otherwise the cast fails.
        return InstantiateObject((GameObject)Load(path));
    }

    public T InstantiateObject<T>(string path) where T : Component
    {
        return InstantiateGameObject(path).GetComponent<T>();
    }
}
