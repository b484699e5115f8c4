/*
 * Turns a two-finger pinch on the home screen into a camera field of view and saves the zoom as a
 * PlayerPrefs rate. When a touch begins, Update stores the finger distance and field of view as a
 * baseline. Later frames call ScaleCamera, which shifts the view by the change in distance,
 * clamped to the range SetPos reads from the loaded map. Pinching moves the view only while
 * needMouse is false.
 */
using UnityEngine;

public class ViewScales : MonoBehaviour {
    /// <summary>
    /// 是否缩放摄像机
    /// </summary>
    static public bool isChange = false;
	int rate;
	public Camera camera;
    public static ViewScales Instance { get; private set; }

	public float scaleRate = 10f;
    public bool needMouse = true;
	private float sizeMin = 28.0f;
    private float sizeMax = 38.0f;
    public bool loadingFinished = false;

    
	private float lastDis;
	private float view;
	void Awake()
	{
        Instance = this;
	}


    /// <summary>
    /// 根据mapId设定视野范围
    /// </summary>
    /// <param name="id"></param>
	public void SetPos(int id)
	{
		var map = Singleton<TMapManager>.Instance.GetItem(DataManager.instant.loadedMapId, true);
        sizeMin = float.Parse(map.cameraFv);
        sizeMax = sizeMin * 1.35f;
	}

    void Update()
    {
        if (!Singleton<UIMgr>.Instance.IsOnlyHomeView || Singleton<GuideModel>.Instance.showGuide == true)
        {
            return;
        }
        if (Input.touchCount > 1 && loadingFinished == true)
        {
            // A newly placed finger resets the baseline distance and field of view, so each pinch
            // scales relative to where it started.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                lastDis = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);        //两点距离
                view = camera.fieldOfView;
            }
            else
            {
                ScaleCamera();
            }
        }
    }
#region 缩放摄像机视野
    /// <summary>
    /// Scales the camera.
    /// </summary>
    /// <param name="mouseV">鼠标值</param>
	void ScaleCamera(float mouseV = 0)
	{
        if (!needMouse)
        {

            Vector2 point0 = Input.GetTouch(0).position;
            Vector2 point1 = Input.GetTouch(1).position;
            float dis = Vector3.Distance(point0, point1);

            if (dis < lastDis)
            {
                float pm = (dis - lastDis) / Screen.height * (sizeMax - sizeMin) * scaleRate;
                camera.fieldOfView = view - pm;

                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, sizeMin, sizeMax);
            }
            if (lastDis < dis)
            {
                // Example: Screen.height 1080, range 28 to 37.8, scaleRate 10, and fingers spread
                // from 300 to 408 apart give pm 9.8, so the view narrows by 9.8 before clamping.
                float pm = (dis - lastDis) / Screen.height * (sizeMax - sizeMin) * scaleRate;

                camera.fieldOfView = view - pm;
                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, sizeMin, sizeMax);
            }
        }

		// The rate is 10000 at the widest view and about 13500 at the narrowest, when the range
		// ratio is 1.35.
		rate = (int)(10000 * (sizeMax / camera.fieldOfView));

		PlayerPrefs.SetInt("CameraRate",rate);
        PlayerPrefs.SetInt("ChangeScale",1);
        isChange = true;
	}
#endregion
}
