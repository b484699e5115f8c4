/*
 * Shows a unit model to a UI item through a camera render texture. setObj finds the child Camera
 * and Anchor and must run before Init. Init spawns the model under the anchor on layer 9 and gives
 * the camera an 800x800 temporary texture, read through m_RenderTexture. Disable destroys the
 * model so the next Init builds a new one.
 */
using UnityEngine;

/// <summary>
/// winodw道具界面展示物
/// </summary>
public class DisPlayItem : AItemBase
{
    public GameObject GameObj_ModelAnchor;

    private Camera m_Cam;
    private GameObject CurModel;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        m_Cam = UIUtility.GetComponent<Camera>(Trans, "Camera");
        GameObj_ModelAnchor = UIUtility.Control("Anchor", m_gameobj);


    }
    public void Init(ElementDataInfo info, int prefabIdx)
    {

        // Only the first Init after creation or Disable builds a model; later calls keep it and
        // ignore the new info.
        if (CurModel == null)
        {
            var prefab = (GameObject)Singleton<ResourcesManager>.Instance.Load(EntityDefine.entityDefineDic[(EntityType)prefabIdx]);
            CurModel = HomeMode.instant.CreatUnits(1000, 1000, WorldDiretion.down, prefab, info.Level,
                info.OnlyId, info.useSkin, info.IsVision);
            CurModel.transform.parent = GameObj_ModelAnchor.transform;
            CurModel.transform.localPosition = Vector3.zero;
            CurModel.transform.localRotation = Quaternion.identity;
            CurModel.transform.localScale = Vector3.one;
            SetLayer(CurModel, 9);
        }

		// Skipped once the camera has a target, so repeated calls keep the first texture.
		if(m_Cam != null && m_Cam.targetTexture == null)
		{
			RenderTexture renderTexture = RenderTexture.GetTemporary(800,  800,24);
			m_Cam.targetTexture = renderTexture;
		}
    }
    public RenderTexture m_RenderTexture
    {
        get
        {
            return m_Cam.targetTexture;
        }
    }

    /// <summary>
    /// Recurses into every descendant so the whole model renders on the given layer.
    /// </summary>
    protected void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            SetLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }

    public void Disable()
    {
        if (CurModel != null)
        {
            GameObject.Destroy(CurModel);
            CurModel = null;
        }
    }

}
