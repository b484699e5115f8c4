using System;
using System.Collections.Generic;

// The prefab path, name and description of each kind of entity
public static class EntityDefine
{
    public static readonly Dictionary<EntityType, string> entityDefineDic = new Dictionary<EntityType, string>();
    public static readonly Dictionary<EntityType, string> entityDefineChineseName = new Dictionary<EntityType, string>();
    public static readonly Dictionary<EntityType, string> entityDefineExplain = new Dictionary<EntityType, string>();

    // Points and lines under Prefabs/Other, cats and guards under Prefabs/Entity/Units, buildings and items under Prefabs/Entity/Build
    static EntityDefine()
    {
        foreach (EntityType type in Enum.GetValues(typeof(EntityType)))
        {
            int value = (int)type;
            if (value > 0 && value < 500)
            {
                entityDefineDic[type] = (value < 100 ? ResPath.other : value < 300 ? ResPath.Units : ResPath.Build) + type;
            }
        }
        foreach (TElement element in Singleton<TElementManager>.Instance.GetAllItem())
        {
            TSkin skin = Singleton<TSkinManager>.Instance.getDefaultSkin(element.actionType);
            entityDefineChineseName[(EntityType)element.actionType] = element.elementName;
            entityDefineExplain[(EntityType)element.actionType] = skin == null ? string.Empty : skin.desc;
        }
    }
}
