// Replacement of the Skill framework's CacheEventArgs: an object going back to the Cache pool.
using System;

namespace Skill.Framework.Managers
{
    public class CacheEventArgs : EventArgs
    {
    }
}
