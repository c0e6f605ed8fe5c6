// Stand-in for the UnityScript runtime's dynamic array (UnityScript.Lang.Array): a list of objects convertible to a typed built-in array.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public Array(params object[] items)
        {
            if (items != null) this.items.AddRange(items);
        }

        public Array(IEnumerable items)
        {
            if (items != null) foreach (object item in items) this.items.Add(item);
        }

        /// <summary>
        /// This indexer only reads, unlike UnityScript's Array, whose elements can also be assigned
        /// through it.
        /// </summary>
        public object this[int index]
        {
            get { return items[index]; }
        }

        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                if (item != null && !type.IsInstanceOfType(item))
                    item = Convert.ChangeType(item, type, System.Globalization.CultureInfo.InvariantCulture);
                result.SetValue(item, i);
            }
            return result;
        }
    }
}
