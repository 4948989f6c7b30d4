// Replacement of the Skill framework's Utility: sorting, array and object helpers.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework
{
    public static class Utility
    {
        public static void QuickSort<T>(T[] items, IComparer<T> comparer)
        {
            if (items != null) System.Array.Sort(items, comparer);
        }

        public static int IndexOf<T>(T[] items, T item)
        {
            return items == null ? -1 : System.Array.IndexOf(items, item);
        }

        public static void Destroy(GameObject[] objects)
        {
            if (objects == null) return;
            foreach (var obj in objects) if (obj != null) Object.Destroy(obj);
        }

        public static void DestroyChildren(this Transform transform)
        {
            for (int i = transform.childCount - 1; i >= 0; i--) Object.Destroy(transform.GetChild(i).gameObject);
        }

        public static void Activate(this GameObject[] objects, bool active)
        {
            foreach (var obj in objects) if (obj != null) obj.SetActive(active);
        }

        /// <summary> An index picked with a probability proportional to its chance. </summary>
        public static int RandomByChance(float[] chances)
        {
            float sum = 0;
            foreach (float c in chances) sum += c;
            float r = Random.value * sum;
            for (int i = 0; i < chances.Length; i++)
            {
                if (r < chances[i]) return i;
                r -= chances[i];
            }
            return chances.Length - 1;
        }

        public static string Reverse(string text)
        {
            if (text == null) return null;
            char[] chars = text.ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }

        public static class Array
        {
            public static void Add<T>(ref T[] array, T item)
            {
                int n = array == null ? 0 : array.Length;
                System.Array.Resize(ref array, n + 1);
                array[n] = item;
            }

            public static void Remove<T>(ref T[] array, T item)
            {
                int i = IndexOf(array, item);
                if (i < 0) return;
                var list = new List<T>(array);
                list.RemoveAt(i);
                array = list.ToArray();
            }

            public static bool Contains<T>(T[] array, T item) { return IndexOf(array, item) >= 0; }
        }

        public class ComponentNameComparer : IComparer<Component>
        {
            public static readonly ComponentNameComparer Instance = new ComponentNameComparer();

            public int Compare(Component x, Component y) { return string.CompareOrdinal(x.name, y.name); }
        }
    }
}
