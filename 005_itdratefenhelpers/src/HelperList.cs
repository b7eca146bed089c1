/*
 * Copies dictionaries and lists by calling Clone on each value, so element copies are only as deep
 * as each Clone makes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace it.dratefen.helpers
{
    public class HelperList
    {
        public static Dictionary<TKey, TValue> CloneDictionary<TKey, TValue>(Dictionary<TKey, TValue> original) where TValue : ICloneable
        {
            // The copy keeps the original comparer, so lookups behave the same; keys are not
            // cloned.
            Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count,
                                                                    original.Comparer);
            foreach (KeyValuePair<TKey, TValue> entry in original)
            {
                ret.Add(entry.Key, (TValue)entry.Value.Clone());
            }
            return ret;
        }

        public static List<T> CloneList<T>(List<T> listToClone)
        {
            List<T> newList = new List<T>(listToClone.Count);
            listToClone.ForEach((item) =>
            {
                // T is unconstrained, so an item that is not ICloneable throws
                // InvalidCastException, and a null item throws NullReferenceException.
                newList.Add((T)((ICloneable)item).Clone());
            });
            return newList;
        }
    }
}
