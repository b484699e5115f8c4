/*
 * Static maps from EntityType to prefab path, display name and description. The static constructor
 * fills them once, on first use of the class, from the enum and the element and skin tables.
 */
using System;
using System.Collections.Generic;

public static class EntityDefine
{
    public static readonly Dictionary<EntityType, string> entityDefineDic = new Dictionary<EntityType, string>();
    public static readonly Dictionary<EntityType, string> entityDefineChineseName = new Dictionary<EntityType, string>();
    public static readonly Dictionary<EntityType, string> entityDefineExplain = new Dictionary<EntityType, string>();

    //点和线: Prefabs/Other, 猫和守卫: Prefabs/Entity/Units, 建筑和道具: Prefabs/Entity/Build
    static EntityDefine()
    {
        foreach (EntityType type in Enum.GetValues(typeof(EntityType)))
        {
            int value = (int)type;
            // Only values 1 to 499 get a path: below 100 uses ResPath.other, 100 to 299 uses Units
            // and 300 to 499 uses Build. For example, value 150 gives ResPath.Units plus the enum
            // name.
            if (value > 0 && value < 500)
            {
                entityDefineDic[type] = (value < 100 ? ResPath.other : value < 300 ? ResPath.Units : ResPath.Build) + type;
            }
        }
        foreach (TElement element in Singleton<TElementManager>.Instance.GetAllItem())
        {
            TSkin skin = Singleton<TSkinManager>.Instance.getDefaultSkin(element.actionType);
            entityDefineChineseName[(EntityType)element.actionType] = element.elementName;
            // An element with no default skin gets an empty description; the key is its actionType
            // cast to EntityType.
            entityDefineExplain[(EntityType)element.actionType] = skin == null ? string.Empty : skin.desc;
        }
    }
}
