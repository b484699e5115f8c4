/// <summary>
/// Declares only empty handler and registration regions, with no members.
/// </summary>
public class AamacrosGCHandler
{
	#region 消息包处理

	#endregion
    #region 注册回调

    #endregion
}
