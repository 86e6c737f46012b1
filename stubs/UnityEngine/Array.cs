// Stand-in for the Unity engine: UnityScript's dynamic array, as the converted scripts use it.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Push(object value)
        {
            items.Add(value);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }
    }
}
