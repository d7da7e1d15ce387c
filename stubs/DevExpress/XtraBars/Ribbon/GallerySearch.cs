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
    /// Tells a text search which item properties to look in: Caption and every property marked
    /// [SearchColumn] on the item type.
    /// </summary>
    public class SearchDataAdapter {
        readonly Type itemType;
        string[] columnNames;

        internal SearchDataAdapter(Type itemType) {
            this.itemType = itemType;
        }
        internal string[] ColumnNames {
            get {
                if(columnNames == null) {
                    columnNames = new[] { nameof(GalleryItem.Caption) }
                        .Concat(itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(p => p.IsDefined(typeof(SearchColumnAttribute), true))
                            .Select(p => p.Name))
                        .Distinct().ToArray();
                }
                return columnNames;
            }
        }
        /// <summary>Drops what the adapter read from the items, so it reads them again.</summary>
        public void RefreshData() {
            columnNames = null;
        }
        /// <summary>A condition that holds when any search column contains the text.</summary>
        internal CriteriaOperator CreateFindCriteria(string text) {
            if(string.IsNullOrEmpty(text))
                return null;
            string criteria = string.Join(" Or ", ColumnNames.Select(c => "Contains([" + c + "], ?)"));
            return CriteriaOperator.Parse(criteria, ColumnNames.Select(c => (object)text).ToArray());
        }
    }

    public class SearchDataAdapter<T> : SearchDataAdapter {
        public SearchDataAdapter() : base(typeof(T)) {
        }
    }
}
