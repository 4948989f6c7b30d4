// Replacement of the Skill framework's DynamicScrollView: a list that makes an item view from
// ItemTemplate under it for each added object and lets Initialize fill it.
using System;
using UnityEngine;

namespace Skill.Framework.ModernUI
{
    public class DynamicScrollView : MonoBehaviour
    {
        public GameObject ItemTemplate;
        /// <summary> Fills a new item view: (view, index, userData). </summary>
        public Action<GameObject, int, object> Initialize;

        private int _Count;

        public void Add(object userData)
        {
            GameObject item = Instantiate(ItemTemplate);
            item.transform.SetParent(transform, false);
            item.SetActive(true);
            if (Initialize != null) Initialize(item, _Count, userData);
            _Count++;
        }
    }
}
