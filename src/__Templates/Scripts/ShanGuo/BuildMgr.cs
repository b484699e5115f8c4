/*
 * Holds the current channel in buildType and answers server, batch, data dir, version and default
 * language from the ConfigServerInfo entry whose type matches it, falling back to entry 1. OnAwake
 * reads the test UI flag from the first TServer record or from the environment.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// 渠道配置 (TServer):GAME_SERVER 替换默认渠道的地址,ShowTestUI 或 GAME_TEST_UI 为1时显示测试界面
/// </summary>
public class BuildMgr : MonoSingleton<BuildMgr>
{
    public bool IsRelease;
    public bool IsShowTestUI;

    private BuildType buildType = BuildType.Develop;

    protected override void OnAwake()
    {
        JsonData config = JsonMapper.ToObject(Resources.Load<TextAsset>("Config/TServer").text)[0];
        // The environment variable takes priority; otherwise ShowTestUI must be present and equal
        // to 1.
        IsShowTestUI = Environment.GetEnvironmentVariable("GAME_TEST_UI") == "1" || config.Keys.Contains("ShowTestUI") && (int)config["ShowTestUI"] == 1;
    }

    private ConfigServerInfo Setting
    {
        get
        {
            // Every read calls LoadAll before the linear search by type.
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
        // GAME_SERVER overrides the address only in the Develop channel; after UpdateIp to another
        // type, the config server is used.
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
        // None stands for the current channel, whose enum name is the display name.
        return (type == BuildType.None ? buildType : type).ToString();
    }

    public void UpdateIp(BuildType type)
    {
        buildType = type;
    }

    //恢复默认渠道
    public void clear()
    {
        buildType = BuildType.Develop;
    }
}
