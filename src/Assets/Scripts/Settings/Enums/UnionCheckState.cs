public enum UnionCheckState
{
	Reject,	//拒绝
	Agree,	//同意
}
