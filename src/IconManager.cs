using System.Collections.Generic;
using UnityEngine;

// Sprites of the UI by their path under Resources, loaded once; item icons come from the items
// table (items_pic) and reward frames from the item's quality colour or the reward's type.
public class IconManager
{
    private static IconManager m_instance = new IconManager();
    private Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public static IconManager Instance
    {
        get { return m_instance; }
    }

    public Sprite GetSpriteByImgName(string _name)
    {
        Sprite sprite;
        if (!m_sprites.TryGetValue(_name, out sprite) || sprite == null)
        {
            sprite = Resources.Load<Sprite>(_name);
            m_sprites[_name] = sprite;
        }
        return sprite;
    }

    public Sprite GetSpriteOfItemByItemId(int _id)
    {
        return GetSpriteByImgName(items.Instance().getById(_id.ToString(), "items_pic"));
    }

    public Sprite GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType _type, int _id)
    {
        string frame = _type == GameDefine.EN_ObjectType.ObjectItem
            ? items.Instance().getById(_id.ToString(), "items_value_color")
            : ((int)_type).ToString();
        return GetSpriteByImgName("BaseUI/item_board_" + frame);
    }
}
