/*
 * Base component for item data: holds a price, prefab, name and description keys and a sprite
 * path, while subclasses supply the ItemType.
 */
using UnityEngine;
using Skill.Framework;

public abstract class ItemData : MonoBehaviour
{
    private Sprite _Image;

    public int Price;

    public GameObject PrefabData;

    public string ImagePath = string.Empty;

    public abstract ItemType Type { get; }

    public int Id = -1;

    public Sprite Image
    {
        get
        {
            // Loads the sprite from Resources on first access and caches it; if the load yields
            // null it is tried again next time, and Optimize clears the cache to force a reload.
            if (_Image == null && !string.IsNullOrEmpty(ImagePath))
            {
                _Image = Resources.Load<Sprite>(ImagePath);
            }

            return _Image;
        }
    }

    public virtual void Optimize()
    {
        _Image = null;
    }

    public SafeInt SafePrice { get; private set; }

    public string KeyName = "Name";

    public string KeyDesc = "Description";

    protected virtual void Awake()
    {
        SafePrice = new SafeInt(Price);
    }
}
