using System;

// The build's channel settings, read from the TServer config. The center server's address is its Server
// (127.0.0.1); the environment variable GAME_SERVER, when set (e.g. "http://127.0.0.1:9000/"), replaces it,
// so that the Player and the tests reach a stand-in server on any port. Every build type uses that one address.
public class BuildMgr : MonoSingleton<BuildMgr>
{
    public bool IsRelease;
    public bool IsShowTestUI;

    private BuildType buildType = BuildType.Develop;

    private ConfigServerInfo Setting
    {
        get
        {
            ConfigDataBase.LoadAll();
            return ConfigServerInfo.id_taskDic[1];
        }
    }

    public string GetIpByType()
    {
        return Environment.GetEnvironmentVariable("GAME_SERVER") ?? Setting.Server;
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
