/*
 * UnityScript runtime stand-in: the JavaScript-style Array that ScreenshotTakerPro converts its
 * cameras into and back.
 */
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> _items;

        public Array(System.Collections.IEnumerable items) { _items = new List<object>(); foreach (object item in items) _items.Add(item); }

        public static explicit operator Array(System.Array items) { return new Array(items); }

        public int length { get { return _items.Count; } }

        public object this[int index] { get { return _items[index]; } set { _items[index] = value; } }

        public System.Array ToBuiltin(System.Type type)
        {
            System.Array result = System.Array.CreateInstance(type, _items.Count);
            for (int i = 0; i < _items.Count; i++) result.SetValue(_items[i], i);
            return result;
        }
    }
}
