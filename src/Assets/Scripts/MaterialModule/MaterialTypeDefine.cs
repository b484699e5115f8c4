using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// 物资类型的定义
/// </summary>
public class MaterialTypeDefine
{
    /// <summary>
    /// 物资资源定义表
    /// </summary>
    public static readonly Dictionary<MaterialType, string> materilTypeDefineDic = new Dictionary<MaterialType, string>() {

        {MaterialType.CatA1,"Material/CatA1/CatA1"},
        {MaterialType.CatA1_Add,"Material/CatA1/CatA1_Add"},

        {MaterialType.CatA2,"Material/CatA2/CatA2"},
        {MaterialType.CatA2_Add,"Material/CatA2/CatA2_Add"},

        {MaterialType.CatA3,"Material/CatA3/CatA3"},
        {MaterialType.CatA3_Add,"Material/CatA3/CatA3_Add"},

        {MaterialType.CatA4,"Material/CatA3/CatA3"},
        {MaterialType.CatA4_Add,"Material/CatA3/CatA3_Add"},

        {MaterialType.CatB1,"Material/CatB1/CatB1"},
        {MaterialType.CatB1_Add,"Material/CatB1/CatB1_Add"}

        
    
    };


}
