using UnityEngine;

// Changing the guards of the enabled layout from the cultivate panel (MapEditMode's dragging);
// back from the check it shows the changed layout again.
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

    // A guard put down: the cultivate editor's damage per step and guards on the field follow
    void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0) && CultivateEditView.Instance.IsOpen)
        {
            CultivateEditView.Instance.RefreshStepDamage();
        }
    }

    public override void GetData()
    {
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
