/*
 * Stores the category alias chosen for one icon kind and the list that holds these aliases in
 * application settings. SetSelectedCategoryAlias in the persist helper keeps at most one entry per
 * kind.
 */
using SvgIconBuilder.Properties;
using System.Collections.Generic;
using System.Configuration;

namespace SvgIconBuilder.Frames
{
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class SelectedCategoryAlias
    {
        public SvgIconKind IconKind { get; set; }
        public string Alias { get; set; }
    }
    public class SelectedCategoriesAliases : List<SelectedCategoryAlias>
    {
        public SelectedCategoriesAliases() : base()
        {
        }
        public SelectedCategoriesAliases(int capacity) : base(capacity)
        {
        }
        public SelectedCategoriesAliases(IEnumerable<SelectedCategoryAlias> collection) : base(collection)
        {
        }
    }
    

}
