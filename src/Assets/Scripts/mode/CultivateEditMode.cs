/*
 * Layout edit mode opened from the cultivate screen; it registers itself as the static instance
 * when awakened.
 */
using UnityEngine;

// 培养界面修改布阵的编辑模式
public class CultivateEditMode : MapEditMode
{
    private static CultivateEditMode m_instant;

    public static CultivateEditMode instant
    {
        get { return m_instant; }
    }

    public FromCultivate fc;

    void Awake()
    {
        m_instant = this;
        modeType = ModeType.cultivateEditMode;
    }

    //放下守卫:更新伤害和场上数量
    void LateUpdate()
    {
        // On each left mouse release while CultivateEditView is open, the damage shown there is
        // refreshed.
        if (Input.GetMouseButtonUp(0) && CultivateEditView.Instance.IsOpen)
        {
            CultivateEditView.Instance.RefreshStepDamage();
        }
    }

    public override void GetData()
    {
        // Only the Check origin resets the changed layout in MapModel before entities are rebuilt.
        if (fc == FromCultivate.Check)
        {
            Singleton<MapModel>.Instance.InitChangeLayout();
        }
        DataManager.instant.InitBattleCatInfo();
        DeleteAllEntity();
        CreatAllEntity();
        targetState = MapEditModeState.edit;
    }
}
