// 换地图、基地升级时的编辑模式
public class MapAndLevelUpEditMode : MapEditMode
{
}
