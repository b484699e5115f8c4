/*
 * Loads image files from a language-specific "picture" folder under the app's persistent data path
 * and caches each decoded texture by name. GetInstance lazily builds the single component on its
 * own scene-persistent GameObject and calls init, which creates the cache and base URL that
 * GetTextureByName relies on. A cache miss starts a coroutine that requests the file and hands the
 * texture, or null, to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class TextrueLoadMgr : MonoBehaviour
{
    TextrueLoadMgr()
    {

    }
    static TextrueLoadMgr _instance;
    public static bool IsInit
    {
        get
        {
            return _instance != null;
        }
    }
    public static TextrueLoadMgr GetInstance()
    {
        if (_instance == null)
        {
            // init runs right after AddComponent so texDict and path exist before any caller can
            // reach GetTextureByName.
            _instance = new GameObject("TextrueLoadMgr").AddComponent<TextrueLoadMgr>();
            _instance.init();
            GameObject.DontDestroyOnLoad(_instance);
        }
        return _instance;
    }

    private Dictionary<string, Texture2D> texDict;
    private string path;
    public void init()
    {
        path = "file://" + Application.persistentDataPath + "/" + "picture" + "/" + GameConst.GetTextureDirByLanguage() + "/";
        texDict = new Dictionary<string, Texture2D>();
    }
    private void AddTexture(string name, Texture2D texture)
    {
        if (texDict.ContainsKey(name))
        {
            texDict[name] = texture;
        }
        else
        {
            texDict.Add(name, texture);
        }
    }


    public void GetTextureByName(string TextureName, System.Action<Texture2D> callback)
    {
        // A cached texture is used only when a callback is given; with a null callback the file is
        // requested again.
        if (texDict.ContainsKey(TextureName) && callback != null)
        {
            callback(texDict[TextureName]);
            return;
        }
        string texturePath = path + TextureName;
        StartCoroutine(this.GetTexTureByID(TextureName, texturePath, callback));
    }

    IEnumerator GetTexTureByID(string name, string url, System.Action<Texture2D> actionResult)
    {

        Debug.Log(url);
        UnityWebRequest www = new UnityWebRequest(url);

        DownloadHandlerTexture downloadTexture = new DownloadHandlerTexture(true);
        www.downloadHandler = downloadTexture;
        yield return www.Send();
        Texture2D t = null;
        // On an error nothing is cached and the callback still runs, receiving null.
        if (string.IsNullOrEmpty(www.error))
        {
            t = downloadTexture.texture;
            AddTexture(name, t);
        }
        if (actionResult != null)
        {
            actionResult(t);
        }
    }
}
