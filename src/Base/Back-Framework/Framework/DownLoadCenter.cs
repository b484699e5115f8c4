/*
 * Loads asset bundles, textures, audio clips or text through Unity's WWW, either from a cache
 * under persistentDataPath or from a URL, and hands the result to callback fields. LoadAsset picks
 * the source: a bundle name loaded before returns the stored bundle at once, a cached file whose
 * recorded URL matches is read from disk, and anything else is downloaded, written to LocalCache
 * and recorded in LocalCache.xml. Update reads the shared fields w and loadStart to report the
 * latest request's progress. CallBack and CallBack_Text must be assigned before LoadAsset runs.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DownLoadCenter : MonoSingleton<DownLoadCenter>
{
	public delegate void SetValueCallBack(UnityEngine.Object obj);
	public delegate void SetValueCallBack_Text(string txt);
	public delegate void SetValueCallBack_Texture(string name, Texture texture);
    /// <summary>
    /// Receives the bundle or audio clip; texture loads go to the texture callback instead.
    /// </summary>
    public SetValueCallBack CallBack;
    public SetValueCallBack_Text CallBack_Text;
    public SetValueCallBack_Texture CallBack_Texture;
    public float LoadProgress = 0.0f;

    private bool loadStart = false;
	private WWW w;
    private string curUid;

    /// <summary>
    /// Holds one-entry dictionaries mapping name to bundle, kept alongside _loadedBundleName;
    /// entries are added on each bundle load and not removed here.
    /// </summary>
    public ArrayList _loadedBundle = new ArrayList();
    public ArrayList _loadedBundleName = new ArrayList();
	
	/// <summary>
	/// Only the most recent request is tracked, because each load overwrites w; loadStart clears
	/// when progress reaches exactly 1.0.
	/// </summary>
	void Update(){
        if(loadStart){
            LoadProgress = w.progress;
            if(LoadProgress == 1.0f){loadStart = false;}
        }
	}

	/**
	 *加载资源
     * ASSET加载时使用下列模式:动画部分使用u3d为文件尾，其他部分用ASSET为文件尾
     * 字符串加载:主要用于Tag.ini文件的加载，如果存在表明需要更新
	 */
	public void LoadAsset(string url, string name, LocalLoadType type, string id = null, bool isUnloadNow = true, SetValueCallBack_Texture call = null){
		// The coroutines copy this field into a local before yielding, so a later LoadAsset call
		// cannot redirect an earlier load's texture callback.
		this.CallBack_Texture = call;
        //如果主角模型或界面模型已经被加载过，直接调用回调函数
		//读本地的AssetBundle资源
        if(type == LocalLoadType.assetbundle && this._loadedBundleName.Contains(name)){

            // Linear search for the dictionary holding this name; the stored bundle is passed to
            // CallBack synchronously and nothing is reloaded.
            for(int i = 0; i < this._loadedBundle.Count; i ++){
				var dic = this._loadedBundle[i] as Dictionary<string, UnityEngine.Object>;
                if(dic.ContainsKey(name)){
                    AssetBundle ab = dic[name] as AssetBundle;
                    CallBack(ab);
                    return;
                }
            }
        }
		//最后再判断一次，去判断更新的时候音频是否还有(容错)
        if(isCache(url,name))
        {
            Debug.Log ("读取本地模型");
			StartCoroutine(LoadAssetFromLocal(Application.persistentDataPath + "/" + name, type, name, id, isUnloadNow,url));
		}
        else
        {
            Debug.Log ("读取网络模型");
            StartCoroutine(LoadAssetFromWWW(url, type, name, id, isUnloadNow));
        }

	}
    /**
	 *检查本地是否有数据存储
	 */
    private bool isCache(string url, string uid){
        // A hit needs both the file in LocalCache and an IconCache entry for this uid whose value
        // equals url, so a new URL under the same name forces a download.
        string path = Application.persistentDataPath + "/LocalCache/" + uid;
        String xmlPath = Application.persistentDataPath + "/LocalCache.xml";
        String localUrl = XmlMgr.ReadNodeFromXML(xmlPath,"IconCache","uid",uid);
        if (File.Exists(path) && url == localUrl)
            return true;
		return false;
    }
    
    /**
	 *保存缓存
	 */
    private void CacheToLocal(string uid, string url){
        String xmlPath = Application.persistentDataPath + "/LocalCache.xml";
        XmlMgr.AppendNewNode(xmlPath,"IconCache","uid",uid,url);
    }
	
	/**
	 *加载本地数据
	 */
	private IEnumerator LoadAssetFromLocal(string path, LocalLoadType type, string name, string id, bool isUnloadNow, string url){
		string _name = name;
		SetValueCallBack_Texture textureCall = CallBack_Texture;
        FileService.CreateNewDirectroy(Application.persistentDataPath + "/LocalCache");
        string filepath = "file://" + Application.persistentDataPath +"/LocalCache/"+ _name;
        Debug.Log("本地获取路径:" + filepath);
		WWW w = new WWW(filepath);
		this.w = w;
		loadStart = true;
		yield return w;
        
        if (w.isDone)
        {
			Dictionary<string, UnityEngine.Object> abs = new Dictionary<string, UnityEngine.Object>();
			UnityEngine.Object obj = null;
			string txt = null;
			Texture texture = null;
			if(type == LocalLoadType.assetbundle){
				obj = w.assetBundle;
				abs.Add(name, obj);
				_loadedBundle.Add(abs);
				_loadedBundleName.Add(name);
			}
			else if(type == LocalLoadType.texture){
				obj = w.texture;
				texture = w.texture;
			}
			else if(type == LocalLoadType.audio){
				obj = w.GetAudioClip();
			}
			else if(type == LocalLoadType.text){
				txt = w.text;
			}
			else
			{
				Debug.LogError("资源加载类型错误:" + type);
			}

			// Text goes to CallBack_Text, textures to the captured callback with their name, and
			// everything else to CallBack, which gets null for an unknown type.
			if(type == LocalLoadType.text)
				CallBack_Text(txt);
			else if(type == LocalLoadType.texture){
				textureCall(name, texture);
            }else
				CallBack(obj);

			// Frees assets that nothing references any more.
			if(isUnloadNow){
				Resources.UnloadUnusedAssets();
			}
        }
	}
    
    /**
	 *加载数据
	 */
    private IEnumerator LoadAssetFromWWW(string url, LocalLoadType type, string name, string id, bool isUnloadNow){
        Debug.Log(url);
		WWW w = new WWW(url);
		this.w = w;
		SetValueCallBack_Texture textureCall = CallBack_Texture;
		loadStart = true;
		yield return w;
		// On a failed request the error is logged and the coroutine ends without calling any
		// callback or writing the cache.
		if (!string.IsNullOrEmpty(w.error)) { Debug.LogError(w.error); yield break; }
        
        if (w.isDone)
        {
			Dictionary<string, UnityEngine.Object> abs = new Dictionary<string, UnityEngine.Object>();
			UnityEngine.Object obj = null;
			string txt = null;
			Texture texture = null;

			if(type == LocalLoadType.assetbundle){
				obj = w.assetBundle;
				abs.Add(name, obj);
				_loadedBundle.Add(abs);
				_loadedBundleName.Add(name);
			}
			else if(type == LocalLoadType.texture){
				obj = w.texture;
				texture = w.texture;
			}
			else if(type == LocalLoadType.audio){
				obj = w.GetAudioClip();
			}
			else if(type == LocalLoadType.text){
				txt = w.text;
			}
			else
			{
				Debug.LogError("资源加载类型错误:" + type);
			}

			if(type == LocalLoadType.text){
                // Deletes every file directly inside persistentDataPath, including LocalCache.xml,
                // so every cache lookup misses until entries are written again; the LocalCache
                // folder's contents stay.
                string [] files=Directory.GetFiles(Application.persistentDataPath + "/");
                foreach(string file in files){File.Delete(file);}
				
				CallBack_Text(txt);
				CreateTextFile(Application.persistentDataPath + "/", name, txt);
			}
            else
            {
                // The raw downloaded bytes are cached under the asset name, and the URL is then
                // recorded so isCache matches on the next request.
                byte [] bytes = w.bytes;
                int length = bytes.Length;
                string cacheName = name;
                FileService.CreateNewDirectroy(Application.persistentDataPath + "/LocalCache");
                CreateFile(Application.persistentDataPath + "/LocalCache/"+ cacheName, bytes, length);
                Debug.Log("本地url:" + Application.persistentDataPath + "/LocalCache/"+ cacheName);
                CacheToLocal(name,url);
                if(type == LocalLoadType.texture){
                    textureCall(name, texture);
                }else
                    CallBack(obj);
            }

			if(isUnloadNow){
				Resources.UnloadUnusedAssets();
			}
        }
	}
    /**
	 *将字节流写入到指定的目录下
	 */
    private void CreateFile(String path, byte [] info, int length){
        // Any existing file is deleted first, so the new bytes replace it entirely.
        FileInfo t = new FileInfo(path);
        if(t.Exists)
            t.Delete();
        Stream fs = t.Create();
        fs.Write(info,0,length);
        fs.Close();
        fs.Dispose();
    }
    /**
	 *将字节流写入到指定的Text中
	 */
    private void CreateTextFile(String path, string name, string info){
        // Callers pass a path that already ends with a slash; WriteLine adds a newline, so the
        // saved text is one line ending longer than the downloaded text.
        FileInfo t = new FileInfo(path + "/" + name);
		if(t.Exists)
            t.Delete();
        StreamWriter sw = t.CreateText();
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }
}
