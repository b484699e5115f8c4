public enum UnionJobType
{
	Member,		//成员
	CDR,		//首脑
	Deputy,		//副首脑
	NoOfficial = Member,
}
