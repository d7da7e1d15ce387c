// Stand-in for DevExpress.Utils collections, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Utils {
    /// <summary>
    /// A list whose additions and removals pass through AddCore and RemoveCore, so subclasses can
    /// react to them.
    /// </summary>
    public class DXCollectionBase<T> : IList<T> {
        readonly List<T> items = new List<T>();

        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public T this[int index] { get { return GetItem(index); } set { SetItem(index, value); } }

        protected T GetItem(int index) {
            return items[index];
        }
        protected void SetItem(int index, T value) {
            T old = items[index];
            if(Equals(old, value))
                return;
            RemoveCore(old);
            Insert(index, value);
        }
        protected virtual int AddCore(T value) {
            items.Add(value);
            return items.Count - 1;
        }
        protected virtual void RemoveCore(T value) {
            items.Remove(value);
        }
        public void Add(T item) {
            AddCore(item);
        }
        public bool Remove(T item) {
            if(!items.Contains(item))
                return false;
            RemoveCore(item);
            return true;
        }
        public void RemoveAt(int index) {
            RemoveCore(items[index]);
        }
        /// <summary>Adds through AddCore, then moves the new item to the index.</summary>
        public void Insert(int index, T item) {
            AddCore(item);
            items.RemoveAt(items.LastIndexOf(item));
            items.Insert(Math.Min(index, items.Count), item);
        }
        public void Clear() {
            for(int i = items.Count - 1; i >= 0; i--)
                RemoveCore(items[i]);
        }
        public bool Contains(T item) {
            return items.Contains(item);
        }
        public int IndexOf(T item) {
            return items.IndexOf(item);
        }
        public void CopyTo(T[] array, int arrayIndex) {
            items.CopyTo(array, arrayIndex);
        }
        public IEnumerator<T> GetEnumerator() {
            return items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public enum CollectionChangedAction {
        Add,
        Remove
    }

    public class CollectionChangedEventArgs<T> : EventArgs {
        public CollectionChangedEventArgs(CollectionChangedAction action, T element) {
            Action = action;
            Element = element;
        }
        public CollectionChangedAction Action { get; private set; }
        public T Element { get; private set; }
    }

    public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedEventArgs<T> e);
}
