// Editing the home layout: MapEditMode's dragging and turning of guards, on the layout DataManager holds.
public class EditMode : MapEditMode
{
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
