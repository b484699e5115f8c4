// 布阵编辑模式
public class EditMode : MapEditMode
{
    /// <summary>
    /// Layout edit mode: GetData reloads battle cat data, rebuilds all entities, then enters the
    /// edit state.
    /// </summary>
    public static EnterEditTpye editEnterType;

    void Awake()
    {
        modeType = ModeType.editMode;
    }

    public override void GetData()
    {
        DataManager.instant.InitBattleCatInfo();
        DeleteAllEntity();
        CreatAllEntity();
        targetState = MapEditModeState.edit;
    }
}
