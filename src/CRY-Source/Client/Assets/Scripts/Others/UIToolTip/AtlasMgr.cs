using System.Collections.Generic;

// The atlases the UI knows: finds the one holding a sprite name, or a sprite of an atlas by its index.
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
