/// <summary>
/// Publishes the handbook mode through a static accessor assigned when it awakens.
/// </summary>
public class HandbookMode : ModeBase
{

    static private HandbookMode m_instant;
  
    public static HandbookMode instant
    {
        get { return m_instant; }
    }

    // Use this for initialization
    void Awake()
    {
        // A later instance overwrites this one; instant stays null until some Awake runs.
        m_instant = this;
    }
    void Start()
    {
    }
}
