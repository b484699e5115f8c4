using UnityEngine;
/// <summary>
/// 金矿厂
/// </summary>
public class GoldCreater : ResProducer {

    void Start()
    {

    }

    void Update()
    {

    }
}
