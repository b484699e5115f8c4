/// <summary>
/// Process-wide singleton whose country code comes from config entry 1, with configs loaded on
/// every read.
/// </summary>
public class IPConnector
{
    private static readonly IPConnector instance = new IPConnector();

    public static IPConnector GetInstance()
    {
        return instance;
    }

    public string CurCountryCode
    {
        get
        {
            ConfigDataBase.LoadAll();
            return ConfigServerInfo.id_taskDic[1].CountryCode;
        }
    }
}
