// Replacement of the Skill framework's CacheEventArgs: an object going back to the Cache pool.
using System;
using UnityEngine;

namespace Skill.Framework.Managers
{
    public class CacheEventArgs : EventArgs
    {
        public GameObject Object { get; private set; }

        public CacheEventArgs(GameObject obj) { Object = obj; }
    }
}
