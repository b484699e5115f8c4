/*
 * Downloads a resource manifest and every file it lists from a remote base URL into
 * Application.persistentDataPath, reporting progress as a 0..1 fraction and failure through a
 * one-shot callback. Launch stores the URLs and callbacks; CheckUpdate clears the config folder
 * and the saved manifest and requests package.xml; CompareXmlMD5 builds the list of relative paths
 * and saves the manifest; UpdateFile requests each file and writes it under the local root. Every
 * fetch goes through DataManager.instant.UpdateRes with DownFile as the download routine, and
 * hasError, set by DownFile, is read by later requests. AnalysisFile later reads the saved
 * manifest to register each table path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;

public class UpdateCheck : MonoBehaviour
{
    private static UpdateCheck m_inst = null;
    private string localResUrl = string.Empty;
    private string remoteResUrl = string.Empty;
    private Action<double> calback = null;
    private Action defeatCalback = null;
    private List<string> difFiles = new List<string>();
    /// <summary>
    /// Set by any failed download and cleared only by Launch; UpdateFile checks it before issuing
    /// each request.
    /// </summary>
    private bool hasError = false;
    

    public UpdateCheck()
    {
    }

    public static UpdateCheck Inst
    {
        get
        {
            if (m_inst == null)
                m_inst = new UpdateCheck();
            return m_inst;
        }
    }

    public void setLaunchUrl(string url)
    {
        remoteResUrl = url + "/";
    }

    public void Launch(string url, System.Action<double> finished, System.Action defeated)
    {
        remoteResUrl = url + "/";
        localResUrl = Application.persistentDataPath;
        Debug.Log(localResUrl);
        calback = finished;
        defeatCalback = defeated;
        // Cleared so that a failure from an earlier run does not stop this one.
        hasError = false;
        CheckUpdate();
    }

    
    void CheckUpdate()
    {
        // Removing config and the saved manifest before the fetch means both come fresh from the
        // server.
        DeleDir(localResUrl + "/config");//删除Config目录，每次都重新下载Config文件；
        DeleFile(localResUrl + "/package.xml");//删除所有的远程文件数据
        CreateDir(localResUrl);//初始化文件夹
        DataManager.instant.UpdateRes(DownFile,remoteResUrl + "/package.xml",CompareXmlMD5);
    }
    
    private void CompareXmlMD5(Boolean status,Byte[] fileStream)
    {
        if (status)
        {
            difFiles.Clear();
            XmlDocument remoteXml = new XmlDocument();
            // With no resolver, DTDs and external entities in the downloaded XML are not fetched.
            remoteXml.XmlResolver = null;
            remoteXml.LoadXml(Encoding.UTF8.GetString(fileStream));
            XmlNode remoteRoot = remoteXml.SelectSingleNode("ResFile");
            string localXml = ReadFile(localResUrl + "/package.xml");

            // Both branches queue every entry, so each listed file is downloaded on every launch.
            if (string.IsNullOrEmpty(localXml))//第一次安装包体，本地数据为空；
            {
                foreach (XmlNode node in remoteRoot.ChildNodes)
                {
                    string path = node.Attributes["path"].Value;
                    string ext = node.Attributes["ext"].Value;
                    // Each child of ResFile becomes path/Name+ext, e.g. <shop path="config"
                    // ext=".txt"/> gives config/shop.txt; a missing attribute throws.
                    difFiles.Add(path + "/" + node.Name + ext);
                }
            }
            else//数据替换
            {
                foreach (XmlNode newNode in remoteRoot.ChildNodes)
                {
                    string path = newNode.Attributes["path"].Value;
                    string ext = newNode.Attributes["ext"].Value;
                    difFiles.Add(path + "/" + newNode.Name + ext);
                }
            }
            // The manifest is saved before any file download finishes.
            ReplaceFile(localResUrl + "/package.xml", fileStream);
           
            if (difFiles.Count > 0)
            {
                UpdateFile();
            }
            else
            {
                // An empty manifest reports completion straight away.
                calback(1);
            }
        }
        else
        {
            NotifyDefeated();
        }
    }


    private void UpdateFile()
    {
        // Shared by every callback closure, so progress is files written over files listed; e.g. 3
        // of 4 gives 0.75.
        int finishedCount = 0;
        for (int i = 0; i < difFiles.Count; i++)
        {
            string _newFile = difFiles[i];
            // hasError is read when each request is issued, so requests issued before a failure
            // still complete.
            if (!hasError)
            {
                DataManager.instant.UpdateRes(DownFile, remoteResUrl + _newFile, (x, y) =>
                {
                    if (x)//SUCCESS
                    {
                        string fullName = localResUrl + "/" + _newFile;
                        // The manifest path must resolve inside the local root; a path escaping it
                        // through .. is logged, not written and not counted toward progress.
                        if (!IsUnderLocalRes(fullName))
                        {
                            Debug.LogError("Invalid resource path: " + _newFile);
                            return;
                        }
                        int pos = fullName.LastIndexOf("/");
                        string fileDir = fullName.Substring(0, pos);
                        // FileStream does not create folders, so the file's directory is made
                        // first.
                        CreateDir(fileDir);
                        ReplaceFile(localResUrl + "/" + _newFile, y);
                        finishedCount++;
                        calback((double) finishedCount/(double) difFiles.Count);
                    }
                    else//失败
                    {
                        // Only the first failure reaches the defeat callback, because
                        // NotifyDefeated clears it.
                        NotifyDefeated();
                        string fullName = localResUrl + "/" + _newFile;
                        int pos = fullName.LastIndexOf("/");
                        string fileDir = fullName.Substring(0, pos);
                    }
                });
            }
            else//处理原来文件，放弃所有的更新文件
            {
                string fullName = localResUrl + "/" + _newFile;
                int pos = fullName.LastIndexOf("/");
                string fileDir = fullName.Substring(0, pos);
                // After an error, the whole folder that would hold the file is deleted, along with
                // the saved manifest.
                if (IsUnderLocalRes(fullName))
                    DeleDir(fileDir);//删除原文件，恢复原来状态
                DeleFile(localResUrl + "/package.xml");//删除Package文件，恢复原来状态
            }
        }
    }

    private IEnumerator DownFile(string _url,UpdateResultBytes _result)
    {
        WWW www = new WWW(_url);

        yield return www;

        // On error, the result is called with null bytes and hasError is set, but only when a
        // result callback was given.
        if (!string.IsNullOrEmpty(www.error))
        {
            if (_result != null)
            {
                hasError = true;
                _result(false, null);
                DebugManager.AlertMsg(StrUtil.GetText("远程服务器数据错误：{0}", www.error), true);
            }
            yield break;
        }
        if (www.isDone)
        {
            _result(true, www.bytes);
        }
    }

    /// <summary>
    /// 格式化数据配置文件：
    /// </summary>
    public IEnumerator AnalysisFile()
    {
        // Expects the manifest saved by CompareXmlMD5 and registers each entry with TableParser as
        // path/Name+ext; the single yield at the end means all the work happens in the first step.
        string localXml = ReadFile(Application.persistentDataPath + "/package.xml");
        XmlDocument fileXml = new XmlDocument();
        fileXml.XmlResolver = null;
        fileXml.LoadXml(localXml);
        XmlNode fileRoot = fileXml.SelectSingleNode("ResFile");
        foreach (XmlNode node in fileRoot.ChildNodes)
        {
            string path = node.Attributes["path"].Value;
            string ext = node.Attributes["ext"].Value;
            TableParser.AddTablePathList(path + "/" + node.Name + ext, false);
        }
        yield return 0;
    }



    private void ReplaceFile(string path, Byte[] data)
    {
        // Create for a new file and Truncate for an existing one; either way the file ends up
        // holding exactly data.
        if (!File.Exists(path))
        {
            using(FileStream fs = new FileStream(path,FileMode.Create, FileAccess.Write))
            {
                fs.Write(data,0,data.Length);
                fs.Flush();
            }
        }
        else
        {
            using(FileStream fs = new FileStream(path,FileMode.Truncate,FileAccess.Write))
            {
                fs.Write(data,0,data.Length);
                fs.Flush();
            }
        }
    }

    private void NotifyDefeated()
    {
        // Cleared before invoking, so the defeat callback runs at most once per Launch.
        Action cb = defeatCalback;
        defeatCalback = null;
        if (cb != null)
            cb();
    }

    private bool IsUnderLocalRes(string fullName)
    {
        // The trailing separator stops a sibling such as /data/files2 from matching the root
        // /data/files; GetFullPath collapses .. segments first, and the comparison is
        // case-sensitive.
        string root = Path.GetFullPath(localResUrl).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string target = Path.GetFullPath(fullName);
        return target.StartsWith(root, StringComparison.Ordinal);
    }

    private string ReadFile(string filePath)
    {
        if (File.Exists(filePath))
        {
            string mes = File.ReadAllText(filePath);
            return mes;
        }
        // Null for a missing file, which CompareXmlMD5 treats as a first install.
        return null;
    }

    private void DeleFile(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    private void DeleDir(string path)
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }

    private void CreateDir(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }
}
