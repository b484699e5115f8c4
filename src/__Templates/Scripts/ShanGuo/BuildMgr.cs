using System;
using LitJson;
using UnityEngine;

// The build's channel settings, read from the TServer config: one entry a build type (its type), each with its
// center server's address (127.0.0.1). The environment variable GAME_SERVER, when set (e.g. "http://127.0.0.1:9000/"),
// replaces the default build type's (Develop) address, so that the Player and the tests reach a stand-in server on any port.
// The test UI shows when the config's ShowTestUI is 1 or the environment variable GAME_TEST_UI is 1.
public class BuildMgr : MonoSingleton<BuildMgr>
{
    public bool IsRelease;
    public bool IsShowTestUI;

    private BuildType buildType = BuildType.Develop;

    protected override void OnAwake()
    {
        JsonData config = JsonMapper.ToObject(Resources.Load<TextAsset>("Config/TServer").text)[0];
        IsShowTestUI = Environment.GetEnvironmentVariable("GAME_TEST_UI") == "1" || config.Keys.Contains("ShowTestUI") && (int)config["ShowTestUI"] == 1;
    }

    private ConfigServerInfo Setting
    {
        get
        {
            ConfigDataBase.LoadAll();
            foreach (ConfigServerInfo info in ConfigServerInfo.id_taskDic.Values)
            {
                if (info.type == (int)buildType)
                {
                    return info;
                }
            }
            return ConfigServerInfo.id_taskDic[1];
        }
    }

    public string GetIpByType()
    {
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        return buildType == BuildType.Develop && server != null ? server : Setting.Server;
    }

    public string GetBatchByType()
    {
        return Setting.Batch;
    }

    public string GetDataDirByType()
    {
        return Setting.DataDir;
    }

    public string GetVersion()
    {
        return Setting.Version;
    }

    public LanguageType GetDefaultLanguage()
    {
        return Setting.DefaultLanguage;
    }

    public string GetNameByType(BuildType type)
    {
        return (type == BuildType.None ? buildType : type).ToString();
    }

    public void UpdateIp(BuildType type)
    {
        buildType = type;
    }

    // Forgets the chosen build type (back to the default one)
    public void clear()
    {
        buildType = BuildType.Develop;
    }
}
