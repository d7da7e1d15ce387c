// Stand-in for the DevExpress ribbon gallery search, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraBars.Ribbon.Gallery {
    public enum ItemCheckMode {
        Single = 2,
        SingleCheck = 3
    }

    public enum ShowScrollBar {
        Auto,
        Hide = 2
    }

    /// <summary>Marks an item property that a text search looks in.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SearchColumnAttribute : Attribute {
    }

    /// <summary>
    /// The data side of a group's items: it decides which items pass the collection's filter, and
    /// tells a text search which item properties to look in (Caption, Hint and every property
    /// marked [SearchColumn] on the item type). What it read from the items is kept until
    /// RefreshData.
    /// </summary>
    public class SearchDataAdapter {
        readonly Type itemType;
        string[] columnNames;
        HashSet<GalleryItem> fitItems;
        GalleryItemCollection items;

        internal SearchDataAdapter(Type itemType) {
            this.itemType = itemType;
        }
        internal void SetDataSource(GalleryItemCollection items) {
            this.items = items;
            RefreshData();
        }
        internal string[] ColumnNames {
            get {
                if(columnNames == null) {
                    columnNames = new[] { nameof(GalleryItem.Caption), nameof(GalleryItem.Hint) }
                        .Concat(itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(p => p.IsDefined(typeof(SearchColumnAttribute), true))
                            .Select(p => p.Name))
                        .Distinct().ToArray();
                }
                return columnNames;
            }
        }
        /// <summary>Drops what the adapter read from the items; the filter is evaluated again on the next query.</summary>
        public void RefreshData() {
            columnNames = null;
            fitItems = null;
        }
        /// <summary>Whether the item passes the filter criteria of the collection.</summary>
        internal bool IsFit(GalleryItem item) {
            if(fitItems == null) {
                CriteriaOperator criteria = items != null ? items.FilterCriteria : null;
                fitItems = new HashSet<GalleryItem>(items == null ? Enumerable.Empty<GalleryItem>() : items.Where(x => CriteriaOperator.Fit(criteria, x)));
            }
            return fitItems.Contains(item);
        }
        /// <summary>
        /// The condition a search text makes: every word of the text is found (ignoring case) in at
        /// least one search column. Null for an empty text.
        /// </summary>
        internal CriteriaOperator CreateFindCriteria(string text) {
            string[] words = (text ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if(words.Length == 0)
                return null;
            string wordCriteria = "(" + string.Join(" Or ", ColumnNames.Select(c => "Contains([" + c + "], ?)")) + ")";
            string criteria = string.Join(" And ", words.Select(w => wordCriteria));
            return CriteriaOperator.Parse(criteria, words.SelectMany(w => ColumnNames.Select(c => (object)w)).ToArray());
        }
    }

    public class SearchDataAdapter<T> : SearchDataAdapter {
        public SearchDataAdapter() : base(typeof(T)) {
        }
    }
}
