/*
 * Two-level dictionary keyed by T1 and then T2, where reading this[key1] adds an empty inner
 * dictionary on first access, so callers can write d[a][b] = v without checking first.
 */
using System.Collections.Generic;
using UnityEngine;

    public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
    {
        public new Dictionary<T2, T3> this[T1 key]
        {
           get
            {
                if (!ContainsKey(key))
                    Add(key, new Dictionary<T2, T3>());
                Dictionary<T2, T3> result;
                TryGetValue(key, out result);
                return result;
            }
        }

        /// <summary>
        /// Looks up without adding anything, so a missing key1 returns false and leaves the
        /// dictionary unchanged.
        /// </summary>
        public bool ContainsKey(T1 key1, T2 key2)
        {
            Dictionary<T2, T3> d;
            TryGetValue(key1, out d);
            if (d == null) return false;
            return d.ContainsKey(key2);
        }
    }
