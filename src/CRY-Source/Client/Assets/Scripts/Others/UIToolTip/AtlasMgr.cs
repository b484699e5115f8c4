/*
 * Finds the first registered atlas holding a sprite with the given name, or null, and reads a
 * sprite's name by list index.
 */
using System.Collections.Generic;

public class AtlasMgr : MonoSingleton<AtlasMgr>
{
    public List<UIAtlas> atlases = new List<UIAtlas>();

    public UIAtlas GetAtlasByName(string spriteName)
    {
        return atlases.Find(atlas => atlas.spriteList.Exists(sprite => sprite.name == spriteName));
    }

    public string GetIconByID(UISprite sp, int id)
    {
        return sp.atlas.spriteList[id].name;
    }
}
