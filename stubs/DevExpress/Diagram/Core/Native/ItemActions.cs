// Stand-in for DevExpress diagram item actions, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraDiagram;

namespace DevExpress.Diagram.Core.Native {
    public static class DiagramPropertyActions {
        /// <summary>Sets <paramref name="property"/> of <paramref name="item"/> to <paramref name="value"/> as a step of <paramref name="transaction"/>.</summary>
        public static void SetItemProperty(ITransaction transaction, IDiagramItem item, object value, PropertyDescriptor property) {
            var oldValue = property.GetValue(item);
            DiagramTransaction.From(transaction).Do(() => property.SetValue(item, value), () => property.SetValue(item, oldValue));
        }
    }

    /// <summary>Finds an object again, for example after undo replaced the diagram's items.</summary>
    public interface IItemFinder<T> {
        T FindItem();
    }

    public static class PropertyActions {
        /// <summary>
        /// Sets <paramref name="property"/> of <paramref name="item"/> (an object that belongs to a
        /// diagram item) as a step of <paramref name="transaction"/>. Undo and redo reach the
        /// object through the finder that <paramref name="createFinder"/> makes now;
        /// <paramref name="onChanged"/>, when given, runs after each change.
        /// </summary>
        public static void SetProperty<T>(ITransaction transaction, object value, T item, PropertyDescriptor property, Func<T, IItemFinder<T>> createFinder, Action<T> onChanged) {
            var finder = createFinder(item);
            var oldValue = property.GetValue(item);
            Action<T, object> set = (target, newValue) => {
                property.SetValue(target, newValue);
                onChanged?.Invoke(target);
            };
            DiagramTransaction.From(transaction).Do(() => set(finder.FindItem(), value), () => set(finder.FindItem(), oldValue));
        }
    }

    /// <summary>An item to add, the item (container or diagram root) to add it to, and its index there (the end when null).</summary>
    public class ItemAddInfo {
        public ItemAddInfo(IDiagramItem item, IDiagramItem owner, int? index = null) {
            Item = item;
            Owner = owner;
            Index = index;
        }

        internal IDiagramItem Item { get; }
        internal IDiagramItem Owner { get; }
        internal int? Index { get; }
    }

    public static class AddRemoveDiagramItemActions {
        public static void AddItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<ItemAddInfo> items) {
            var steps = DiagramTransaction.From(transaction);
            foreach(var info in items.ToList()) {
                var item = (DiagramItem)info.Item;
                var owner = (DiagramContainer)info.Owner;
                steps.Do(() => {
                    int index = info.Index.HasValue ? Math.Max(0, Math.Min(info.Index.Value, owner.Items.Count)) : owner.Items.Count;
                    owner.Items.Insert(index, item);
                }, () => owner.Items.Remove(item));
            }
        }
        public static void RemoveItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<IDiagramItem> items) {
            foreach(var item in items.ToList())
                RemoveItem(transaction, item);
        }
        public static void RemoveItem(ITransaction transaction, IDiagramItem item) {
            var diagramItem = (DiagramItem)item;
            var owner = diagramItem.ParentItem as DiagramContainer;
            if(owner == null)
                return;
            int index = owner.Items.IndexOf(diagramItem);
            DiagramTransaction.From(transaction).Do(() => owner.Items.Remove(diagramItem), () => owner.Items.Insert(index, diagramItem));
        }
    }

    /// <summary>The position of an item in its diagram: the index at each level from the root down.</summary>
    public class DiagramItemFinderPath {
        readonly int[] indexes;

        DiagramItemFinderPath(int[] indexes) {
            this.indexes = indexes;
        }

        public static DiagramItemFinderPath CreateSimple(IDiagramItem item) {
            var result = new List<int>();
            var current = (DiagramItem)item;
            while(current.ParentItem != null) {
                var owner = (DiagramContainer)current.ParentItem;
                result.Insert(0, owner.Items.IndexOf(current));
                current = owner;
            }
            return new DiagramItemFinderPath(result.ToArray());
        }
        /// <summary>The item at this path, starting from <paramref name="items"/> (the root items of <paramref name="diagram"/>); null when the path no longer leads anywhere.</summary>
        public IDiagramItem FindItem(IDiagramControl diagram, IEnumerable<IDiagramItem> items) {
            IDiagramItem result = null;
            var level = items.ToList();
            foreach(int index in indexes) {
                if(index < 0 || index >= level.Count)
                    return null;
                result = level[index];
                var container = result as DiagramContainer;
                level = container != null ? container.Items.Cast<IDiagramItem>().ToList() : new List<IDiagramItem>();
            }
            return result;
        }

        public override bool Equals(object obj) {
            var other = obj as DiagramItemFinderPath;
            return other != null && indexes.SequenceEqual(other.indexes);
        }
        public override int GetHashCode() {
            return indexes.Aggregate(17, (hash, index) => hash * 31 + index);
        }
    }

    /// <summary>Base of objects that compare by value: derived classes say when two of them are equal.</summary>
    public abstract class EquatableObject<T> where T : class {
        protected abstract bool Equals(T other);

        public sealed override bool Equals(object obj) {
            var other = obj as T;
            return other != null && obj.GetType() == GetType() && Equals(other);
        }
        /// <summary>Equal objects are of the same type, so the type gives a hash that agrees with Equals.</summary>
        public override int GetHashCode() {
            return GetType().GetHashCode();
        }
    }
}
