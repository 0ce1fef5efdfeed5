/*
 * Vector and Map add a shallow Clone to List and SortedList, so a copy shares its elements with
 * the source. Map keeps its keys sorted by their comparer, which MethodSig lookups and the call
 * queue depend on.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TALVEVIK.RPC
{
    public class Vector<T> : List<T>, ICloneable
    {
        public object Clone()
        {
            Vector<T> list = new Vector<T>();
            foreach (T elem in this)
                list.Add(elem);
            return list;
        }
    }

    public class Map<TKey, TValue> : SortedList<TKey, TValue>, ICloneable
    {
        public object Clone()
        {
            Map<TKey, TValue> dict = new Map<TKey, TValue>();
            IEnumerator<KeyValuePair<TKey, TValue>> e = this.GetEnumerator();
            while (e.MoveNext())
                dict.Add(e.Current.Key, e.Current.Value);
            return dict;
        }
    }
}
