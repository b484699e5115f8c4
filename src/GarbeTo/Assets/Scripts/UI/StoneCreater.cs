using UnityEngine;
/// <summary>
/// 水晶矿
/// </summary>
public class StoneCreater : ResProducer
{

}
