// Stand-in for DevExpress.XtraBars.Docking2010.Base, written from this program's calls only; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraBars.Docking2010.Base {
    public enum CollectionChangedType {
        ElementAdded,
        ElementRemoved
    }

    public class CollectionChangedEventArgs<T> : EventArgs {
        public CollectionChangedEventArgs(T element, CollectionChangedType changedType) {
            Element = element;
            ChangedType = changedType;
        }
        public T Element { get; private set; }
        public CollectionChangedType ChangedType { get; private set; }
    }

    public delegate void CollectionChangedHandler<T>(CollectionChangedEventArgs<T> ea);

    /// <summary>A list that raises CollectionChanged for every element added or removed.</summary>
    public class BaseMutableListEx<T> : IEnumerable<T> {
        readonly List<T> list = new List<T>();

        public event CollectionChangedHandler<T> CollectionChanged;

        public void Add(T element) {
            list.Add(element);
            RaiseCollectionChanged(element, CollectionChangedType.ElementAdded);
        }
        /// <summary>Removes the elements one by one, last first, raising a removal for each.</summary>
        public void Clear() {
            for(int i = list.Count - 1; i >= 0; i--) {
                T element = list[i];
                list.RemoveAt(i);
                RaiseCollectionChanged(element, CollectionChangedType.ElementRemoved);
            }
        }
        void RaiseCollectionChanged(T element, CollectionChangedType changedType) {
            CollectionChanged?.Invoke(new CollectionChangedEventArgs<T>(element, changedType));
        }
        public IEnumerator<T> GetEnumerator() {
            return list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
