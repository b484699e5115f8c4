/*
 * Admin screen for editing maps. Upload sends the id and level text from the inputs, together with
 * the current mode's spot string, to DataManager. Get parses the id, checks it against the map
 * table, loads that map's spot list, rebuilds the mode's spot string and entities, and switches
 * the mode to its edit state.
 */
using UnityEngine;
[AddComponentMenu("Scripts/Views/AdminEditMapView")]
public class AdminEditMapView : ViewBase {
    public GameObject ReturnBtn;
    public GameObject UploadMapBtn;
    public GameObject GetMapBtn;
    public UIInput MapIdInput;
    public UIInput MapLevelInput;

    public Animation MainAnimation;

    private static AdminEditMapView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.AdminEditMapView; }
    }

    public static AdminEditMapView instance
    {
        get
        {
            return m_instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }



    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music01");
     }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(UploadMapBtn).onClick = OnUploadMapBtn;
        UIEventListener.Get(GetMapBtn).onClick = OnGetMapBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(UploadMapBtn).onClick = null;
        UIEventListener.Get(GetMapBtn).onClick = null;
    }

    void OnClickReturnBtn(GameObject go)
    {
        PlayBtnClickSound();
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }
    void OnUploadMapBtn(GameObject go)
    {
        PlayBtnClickSound();
        // The id and level are passed as raw input text; this handler does not parse or check
        // them.
        StartCoroutine(DataManager.instant.UploadMap(MapIdInput.value,
            MapLevelInput.value,
            AdmiEditMapMode.instant.currentAdmiEditMapSpotList));
    }

    void OnGetMapBtn(GameObject go)
    {
        PlayBtnClickSound();
        // int.Parse throws a FormatException if the input text is not a whole number.
        int mapId = int.Parse(MapIdInput.value);
        TMap mapInfo = Singleton<TMapManager>.Instance.GetItem(mapId);
        if (mapInfo == null)
        {
            DebugManager.AlertMsg("输入地图Id错误");
            return;
        }
        DataManager.instant.loadedRail = Singleton<TSelfMapMgr>.Instance.GetMapSpotIntList(mapId);
        DataManager.instant.loadedMapId = mapId;

        AdmiEditMapMode md = ModeManager.instant.currentMode as AdmiEditMapMode;

        md.currentAdmiEditMapSpotList = string.Empty;
        for (int i = 0; i < DataManager.instant.loadedRail.Count; i++)
        {
            // Each spot is written as four digits followed by "|". For example, spots 12 and 305
            // give "0012|0305|".
            md.currentAdmiEditMapSpotList += DataManager.instant.loadedRail[i].ToString("0000") + "|";
        }
        // Old entities are deleted before new ones are created from the reloaded spot data.
        md.DeleteAllEntity();
        md.CreatAllEntity(); 
        md.targetState = AdmiEditMapModeState.edit;
    }



}
