using UnityEngine;
/// <summary>
/// 建筑物， 用于小镇视图里对应的每一个建筑物对象
/// </summary>
public class Build : Entity {


}
