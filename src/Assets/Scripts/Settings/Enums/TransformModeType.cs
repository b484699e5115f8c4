public enum TransformModeType
{
	ToEditMode,			//进入编辑模式
	ToNormalAttackMode,	//进入普通模式
	ToReplayMode,		//进入布置回放模式
	ToCheckMode,		//进入战报回放模式
	ToHomeMode,			//进入首页模式
	ToAdmiEditMode,     //行政编辑模式
    ToCultivateEditMode, //进阶编辑模式
	ToWatchResulut,		//观看战斗结果模式

	ToGuideAttackMode,//教学模式下布防布置
	ToGuideReplayMode,//教学模式下战报
	ToGuideEditMode,   //教学模式
    ToMapEditMode,      //添加地图进阶资源
}
