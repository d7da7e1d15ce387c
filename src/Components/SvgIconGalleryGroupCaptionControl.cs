/*
 * Provides the caption bar for a gallery item group, combining a search editor with a popup menu
 * of icon categories. The constructor binds the search editor to the owner's gallery, builds the
 * menu, and starts in caption mode. Choosing a menu entry sets SelectedCategory. That updates the
 * uppercase caption, rebuilds a Category filter on the owner's items, refreshes the gallery and
 * raises the owner's change event, in that order. Editor buttons switch between caption mode and
 * search mode. Custom categories can be added or removed at runtime while the first custom entry
 * keeps the menu separator.
 */
namespace SvgIconBuilder.Components {
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars.Ribbon.Gallery;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using SvgIconBuilder.Frames;
    using SvgIconBuilder.Localization;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    public class SvgIconGalleryGroupCaptionControl : UserControl {
        SvgIconGalleryItemGroup owner;
        bool searchVisibility;
        DXPopupMenu categoryListPopupMenu;
        /// <summary>
        /// The localized "All" entry; GetActualSelectedCategories expands it into every menu
        /// category name.
        /// </summary>
        readonly string AllCategoryDisplayName;
        /// <summary>
        /// Backing field, written only by OnSelectedCategoryChanged so that the caption, the filter
        /// and the change event stay in step with it.
        /// </summary>
        string selectedCategoryCore;
        System.ComponentModel.IContainer components;
        SvgIconGallerySearchControl searchControl1;
        
        public SvgIconGalleryGroupCaptionControl(SvgIconGalleryItemGroup owner) {
            this.owner = owner;
            // Must be set before the menu is built, because GetEmbeddedCategoryNames puts this
            // value first.
            AllCategoryDisplayName = Localizer.GetString(StringId.All);
            
            InitializeComponent();

            searchControl1.Client = owner.Gallery;
            // The menu is built and a first category selected before collapsing, because
            // ChangeSearchVisibility(false) shows SelectedCategory as the caption text.
            InitializeCategoryListPopupMenu();
            ChangeSearchVisibility(false);
        }

        /// <summary>
        /// Subscriptions go straight to the inner search editor, so these handlers run alongside
        /// OnSearchControlButtonClick.
        /// </summary>
        public event ButtonPressedEventHandler ButtonClick {
            add { searchControl1.ButtonClick += value; }
            remove { searchControl1.ButtonClick -= value; }
        }

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchControlButtonCollection Buttons {
            get { return searchControl1.Properties.Buttons; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedCategory {
            get { return selectedCategoryCore; }
            set {
                // Assigning the current value does nothing, so neither the filter nor the change
                // event runs again.
                if(selectedCategoryCore == value)
                    return;

                OnSelectedCategoryChanged(value);
            }
        }
        public CustomIconsLoadingService CustomIconsLoadingService {
            get { return Services.GetService<CustomIconsLoadingService>(); }
        }

        /// <summary>
        /// Rebuilds the menu from the owner's items: "All", then the embedded categories, then the
        /// visible custom ones. BeginGroup marks the first real embedded category and the first
        /// custom one. For embedded A, B and custom "custom:X", the menu reads All | A, B | X.
        /// </summary>
        public void RefreshCategoryList() {
            if (categoryListPopupMenu == null)
                categoryListPopupMenu = new DXPopupMenu();

            categoryListPopupMenu.Items.Clear();

            string[] embeddedCategoryNames = GetEmbeddedCategoryNames();
            string[] customCategoryNames = GetCustomCategoryNames();

            foreach (var category in embeddedCategoryNames.Concat(customCategoryNames)) {
                // Distinct keeps each string instance, so reference comparison places an entry in
                // the embedded or the custom list by where it came from.
                bool isCustom = customCategoryNames.Any(x => ReferenceEquals(category, x));
                bool begineGroup = isCustom ? ReferenceEquals(category, customCategoryNames.FirstOrDefault()) : (embeddedCategoryNames.Count() > 1 && ReferenceEquals(category, embeddedCategoryNames[1]));
                CategoriesMenuItem item = !isCustom ? new CategoriesMenuItem(category, false) :
                    new CategoriesMenuCustomItem(GetCustomCategoryDisplayName(category), false) { Name = category };
                item.BeginGroup = begineGroup;
                categoryListPopupMenu.Items.Add(item);
            }

            SelectedCategory = embeddedCategoryNames[0];
            // Called explicitly because the setter returns early when the first category is
            // already selected, and the filter must still be reapplied after a rebuild.
            OnSelectedCategoryChanged(SelectedCategory);
        }
        /// <summary>
        /// Reads the current menu, so it includes categories added through AddCategory, unlike
        /// GetCategoryNames, which reads the items.
        /// </summary>
        public string[] GetMenuCategories() {
            return categoryListPopupMenu.Items.OfType<CategoriesMenuItem>().Select(x => x.Name).ToArray();
        }
        public string[] GetCategoryNames() {
            return GetEmbeddedCategoryNames().Concat(GetCustomCategoryNames()).ToArray();
        }
        public string[] GetEmbeddedCategoryNames() {
            return ((new string[] { AllCategoryDisplayName })
                .Concat(owner.Items.OfType<SvgEmbeddedIconGalleryItem>().Select(x => x.Category).Distinct())).ToArray();
        }
        public string[] GetCustomCategoryNames() {
            return owner.Items.OfType<SvgCustomIconGalleryItem>().Where(x => x.Visible).Select(x=>x.Category).Distinct().ToArray();
        }
        /// <summary>
        /// For "All" with menu All, A, B, this returns [All, A, B]. For "A" it returns [A].
        /// </summary>
        public string[] GetActualSelectedCategories(string value) {
            string[] allCategories = categoryListPopupMenu.Items.OfType<CategoriesMenuItem>().Select(x => x.Name).ToArray();
            return (value == AllCategoryDisplayName) ? allCategories : new string[] { value };
        }
        /// <summary>
        /// Ignores a category that is already listed. The first custom entry gets the separator,
        /// and new entries are appended. Neither the selection nor the filter changes.
        /// </summary>
        public void AddCategory(string categoryName) {
            if (categoryListPopupMenu.Items.OfType<CategoriesMenuCustomItem>().Any(i => i.Name == categoryName))
                return;
            bool groupItem = false;
            if (!categoryListPopupMenu.Items.OfType<CategoriesMenuCustomItem>().Any())
                groupItem = true;
            categoryListPopupMenu.Items.Add(new CategoriesMenuCustomItem(GetCustomCategoryDisplayName(categoryName)) { BeginGroup = groupItem, Name = categoryName });
        }
        public void RemoveCategory(string categoryName) {

            // This query is lazy, so evaluating it again below sees the menu after the removals.
            var customItems = categoryListPopupMenu.Items.OfType<CategoriesMenuCustomItem>();
            var actualItems = customItems.Where(i => i.Name == categoryName).ToList();
            if (!actualItems.Any())
                return;
            var oldSelectedCategory = SelectedCategory;

            bool beginGroupItem = false;
            foreach (var item in actualItems) {
                beginGroupItem = item.BeginGroup;
                categoryListPopupMenu.Items.Remove(item);
            }
            // If the removed entry carried the separator, the remaining first custom entry takes
            // it over.
            if (beginGroupItem) {
                var actualCategory = customItems.ToList().FirstOrDefault();
                if (actualCategory != null)
                    actualCategory.BeginGroup = true;
            }
            // If the selected category was removed, the selection falls to the last menu entry.
            // Otherwise the old value is reassigned, and the setter ignores it.
            SelectedCategory = actualItems.Any(x => x.Name == oldSelectedCategory) ? GetMenuCategories().LastOrDefault() : oldSelectedCategory;
        }
        public void SetCategoryVisibility(string categoryName, bool value) {
            if (value)
                AddCategory(categoryName);
            else RemoveCategory(categoryName);
        }
        /// <summary>
        /// Reapplies the current category's filter without changing the selection.
        /// </summary>
        public void RefreshCategoryFilter() {
            ApplyCategoryFilter(SelectedCategory);
        }
        /// <summary>
        /// For example, "custom:Arrows" is shown as "ARROWS".
        /// </summary>
        void SetDisplayCategoryName(string category) {
            category = GetCustomCategoryDisplayName(category); 
            searchControl1.EditValue = category?.ToUpper(); 
        }
        string GetCustomCategoryDisplayName(string name) {
            const string prefix = "custom:";
            return name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
        }
        void InitializeCategoryListPopupMenu() {
            RefreshCategoryList();
            // Handlers are attached once; later refreshes reuse this same menu instance, so they
            // remain attached.
            categoryListPopupMenu.BeforePopup += OnBeforeShowCategoryListPopup;
            categoryListPopupMenu.ItemClick += OnCategorySelectionChanged;
        }
        /// <summary>
        /// Recomputes the check marks on every open, so they follow selection changes made in code.
        /// </summary>
        void OnBeforeShowCategoryListPopup(object sender, EventArgs e) {
            foreach (var item in categoryListPopupMenu.Items) {
                CategoriesMenuItem menuItem = item as CategoriesMenuItem;
                if (menuItem != null)
                    menuItem.Checked = menuItem.Name == SelectedCategory;
            }
        }
        void OnCategorySelectionChanged(object sender, DXMenuItemEventArgs e) {
            if (!(e.Item is CategoriesMenuItem)) return;
            SelectedCategory = (e.Item as CategoriesMenuItem).Name;
        }
        void OnSelectedCategoryChanged(string value) {
            // Captured before the field is overwritten so the event can report both values. The
            // event runs last, so listeners see the gallery already filtered.
            string oldCategory = SelectedCategory;
            selectedCategoryCore = value;
            SetDisplayCategoryName(value);
            ApplyCategoryFilter(value);
            owner.RaiseSelectedCategoryChanged(oldCategory, value);
        }
        /// <summary>
        /// The three branches test different button kinds, so at most one of them runs per click.
        /// Close wraps the mode switch and the refilter in BeginUpdate/EndUpdate so the gallery
        /// updates once.
        /// </summary>
        void OnSearchControlButtonClick(object sender, ButtonPressedEventArgs e) {
            if(e.Button.Kind == ButtonPredefines.Ellipsis && Equals(e.Button.Tag, "ShowCategories")) {
                searchControl1.ShowPopupMenu(e.Button, categoryListPopupMenu);
            }
            if(e.Button.Kind == ButtonPredefines.Glyph && !searchVisibility) {
                ChangeSearchVisibility(true);
            }
            if(e.Button.Kind == ButtonPredefines.Close) {
                owner.Gallery.BeginUpdate();
                ChangeSearchVisibility(false);
                ApplyCategoryFilter();
                owner.Gallery.EndUpdate();
            }
        }
        /// <summary>
        /// Switches between caption mode (false: bold, top-aligned, text editor hidden, no focus,
        /// no dropdown, category shown) and search mode. A Close button and a Glyph button must
        /// exist, because FirstOrDefault returns null otherwise and the assignment throws.
        /// </summary>
        void ChangeSearchVisibility(bool value) {
            searchVisibility = value;

            // Only enabled ellipsis buttons are shown again in caption mode.
            Buttons.Where(x => x.Kind == ButtonPredefines.Ellipsis && x.Enabled).ToList().ForEach(b => b.Visible = !value);
            Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.Close).Visible = value;
            Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.Glyph).IsLeft = value;

            searchControl1.Properties.Appearance.TextOptions.VAlignment = value ? VertAlignment.Default : VertAlignment.Top;
            searchControl1.Properties.Appearance.FontStyleDelta = value ? System.Drawing.FontStyle.Regular : System.Drawing.FontStyle.Bold;
            searchControl1.Properties.TextEditStyle = value ? TextEditStyles.Standard : TextEditStyles.HideTextEditor;
            searchControl1.Properties.AllowFocused = value;
            searchControl1.Properties.ShowDropDown = value ? ShowDropDown.SingleClick : ShowDropDown.Never;

            SetDisplayCategoryName(value ? string.Empty : SelectedCategory);

            // Typed text filters the gallery automatically only in search mode.
            searchControl1.Properties.AllowAutoApply = value;
            if(value)
                searchControl1.ShowInputCaret();
        }
        /// <summary>
        /// A null argument means the current SelectedCategory.
        /// </summary>
        void ApplyCategoryFilter( string selectedCategory = null) {
            if(selectedCategory == null)
                selectedCategory = SelectedCategory;
            CombineGalleryItemsByCategories(GetActualSelectedCategories(selectedCategory));
        }
        void CombineGalleryItemsByCategories(string[] categories) {
            var criteriaOp = BuildCategoryFilterCriteriaOperator(categories);
            // The same criteria is assigned as both the primary and the regular filter before the
            // gallery redraws.
            owner.Items.PrimaryFilterCriteria = criteriaOp;
            owner.Items.FilterCriteria = criteriaOp;
            owner.Gallery.RefreshGallery();
        }
        /// <summary>
        /// For [A, B] this builds "[Category] = ? || [Category] = ?" and binds A and B as
        /// positional parameters, so category text is never embedded in the criteria string itself.
        /// </summary>
        DevExpress.Data.Filtering.CriteriaOperator BuildCategoryFilterCriteriaOperator(string[] categories) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < categories.Length; i++) {
                sb.Append("[Category] = ?");
                if (i < categories.Length - 1)
                    sb.Append(" || ");
            }
            return DevExpress.Data.Filtering.CriteriaOperator.Parse(sb.ToString(), categories);
        }

        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if(disposing && (components != null))
            components.Dispose();
            base.Dispose(disposing);
        
        }
        /// <summary>
        /// Builds the search editor from resources with three buttons: the category dropdown, a
        /// clear button and the search button. It also wires OnSearchControlButtonClick.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvgIconGalleryGroupCaptionControl));
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
            this.searchControl1 = new SvgIconGallerySearchControl();
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // searchControl1
            // 
            resources.ApplyResources(this.searchControl1, "searchControl1");
            this.searchControl1.Name = "searchControl1";
            this.searchControl1.Properties.AllowAutoApply = false;
            this.searchControl1.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("searchControl1.Properties.Appearance.Font")));
            this.searchControl1.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.searchControl1.Properties.Appearance.Options.UseFont = true;
            this.searchControl1.Properties.Appearance.Options.UseForeColor = true;
            this.searchControl1.Properties.Appearance.Options.UseTextOptions = true;
            this.searchControl1.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.searchControl1.Properties.AutoHeight = ((bool)(resources.GetObject("searchControl1.Properties.AutoHeight")));
            this.searchControl1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            editorButtonImageOptions1.SvgImage = global::SvgIconBuilder.Properties.Resources.SelectCategory;
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            this.searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new CategoryDropdownButton(
                ((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("searchControl1.Properties.Buttons"))), 
                resources.GetString("searchControl1.Properties.Buttons1"), 
                (int)(resources.GetObject("searchControl1.Properties.Buttons2")), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons3"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons4"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons5"))), 
                editorButtonImageOptions1, 
                new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), 
                serializableAppearanceObject1, 
                serializableAppearanceObject2, 
                serializableAppearanceObject3, 
                serializableAppearanceObject4, 
                resources.GetString("searchControl1.Properties.Buttons6"), 
                resources.GetString("searchControl1.Properties.Buttons7"),
                (DevExpress.Utils.SuperToolTip)(resources.GetObject("searchControl1.Properties.Buttons8")), 
                ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("searchControl1.Properties.Buttons9")))),
            new DevExpress.XtraEditors.Repository.ClearButton(
                resources.GetString("searchControl1.Properties.Buttons10"), 
                (int)(resources.GetObject("searchControl1.Properties.Buttons11")), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons12"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons13"))), 
                ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("searchControl1.Properties.Buttons14"))), 
                ((System.Drawing.Image)(resources.GetObject("searchControl1.Properties.Buttons15"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons16"))), 
                new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), 
                serializableAppearanceObject5, 
                resources.GetString("searchControl1.Properties.Buttons17"), 
                resources.GetObject("searchControl1.Properties.Buttons18"), 
                ((DevExpress.Utils.SuperToolTip)(resources.GetObject("searchControl1.Properties.Buttons19"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons20")))), 
            new CategorySearchButton(
                resources.GetString("searchControl1.Properties.Buttons21"), 
                (int)(resources.GetObject("searchControl1.Properties.Buttons22")), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons23"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons24"))), 
                ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("searchControl1.Properties.Buttons25"))), 
                ((System.Drawing.Image)(resources.GetObject("searchControl1.Properties.Buttons26"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons27"))), 
                new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), 
                serializableAppearanceObject6,
                resources.GetString("searchControl1.Properties.Buttons28"), 
                resources.GetObject("searchControl1.Properties.Buttons29"), 
                ((DevExpress.Utils.SuperToolTip)(resources.GetObject("searchControl1.Properties.Buttons30"))), 
                ((bool)(resources.GetObject("searchControl1.Properties.Buttons31"))))});
            this.searchControl1.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.searchControl1.Properties.CycleOnDblClick = false;
            this.searchControl1.Properties.FindDelay = 100;
            this.searchControl1.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("searchControl1.Properties.NullValuePromptShowForEmptyValue")));
            this.searchControl1.Properties.ShowDefaultButtonsMode = DevExpress.XtraEditors.Repository.ShowDefaultButtonsMode.AutoShowClear;
            this.searchControl1.Properties.ShowSearchButton = false;
            this.searchControl1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnSearchControlButtonClick);
            // 
            // SvgIconGalleryGroupCaptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.searchControl1);
            this.Name = "SvgIconGalleryGroupCaptionControl";
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
   
    }

    /// <summary>
    /// A separate type for user categories, so that AddCategory and RemoveCategory can find them
    /// with OfType and leave embedded entries alone.
    /// </summary>
    public class CategoriesMenuCustomItem : CategoriesMenuItem {
        string nameCore;

        public CategoriesMenuCustomItem() : base() { }
        public CategoriesMenuCustomItem(string caption) : base(caption) { ; }
        public CategoriesMenuCustomItem(string caption, bool check) : base(caption, check) { ; }
        public CategoriesMenuCustomItem(string caption, bool check, System.Drawing.Image image, EventHandler checkedChanged)
            : base(caption, check, image, checkedChanged) { ; }

        /// <summary>
        /// Kept in its own field, which holds the full category value while the caption shows the
        /// shortened name.
        /// </summary>
        public override string Name { 
            get => nameCore; 
            set {
                if (nameCore == value) return;
                nameCore = value;
            }
        }
    }
}
