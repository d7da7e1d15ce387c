/*
 * Hosts an SVG icon editing surface beside two icon galleries, a color gallery and command
 * buttons. The constructor registers the frame with the custom-icon loading and gallery-group
 * services. Gallery setup and drag-drop handler registration wait until OnLoad. Color gallery
 * events become named surface commands, and gallery double-clicks add icons to the surface.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using SvgIconBuilder.Components;
using SvgIconBuilder.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using static SvgIconBuilder.Components.Services;

namespace SvgIconBuilder.Frames {
    public partial class SvgIconBuilderFrame : UserControl, IIconGalleryGroupProvider {
        /// <summary>
        /// Created lazily by GetInitializer on first call and returned for every later call.
        /// </summary>
        SvgIconGalleryGroupInitializer iconGroupInitializer;
        public SvgIconBuilderFrame() {
            InitializeComponent();
            RegisterService<CustomIconsLoadingService, SvgIconBuilderFrame>(this);
            RegisterService<SvgIconGalleryGroupService, SvgIconBuilderFrame>(this);
        }
        [Browsable(false)]
        public SvgIconSurface SvgIconSurface {
            get { return svgIconSurface; }
        }
        [Browsable(false)]
        public DevExpress.Utils.Svg.SvgImage PreviewIcon {
            get { return iconLivePreview.SvgImage; }
        }
        void InitializeDragDropHandler() {
            GetService<DragDropService>().Handlers.Add(CreateDragDropHandler());
        }
        void InitializeGalleries() {
            InitializeIconGalleryGroups();
        }
        void InitializeIconGalleryGroups() {
            foreach(var group in GetIconGalleryGroups())
                InitializeIconGalleryGroup(group);
        }
        /// <summary>
        /// Takes the first group of each gallery, icon gallery first and then action gallery, and
        /// casts both to SvgIconGalleryItemGroup.
        /// </summary>
        SvgIconGalleryItemGroup[] GetIconGalleryGroups() {
            return new GalleryItemGroup[] {
                iconGallery.Gallery.Groups.FirstOrDefault(),
                actionIconGallery.Gallery.Groups.FirstOrDefault()
            }
            .Cast<SvgIconGalleryItemGroup>()
            .ToArray();
        }
        void InitializeIconGalleryGroup(SvgIconGalleryItemGroup iconGroup) {
            // Only the height follows the DPI factor, while the width stays 100; for example, a
            // factor of 1.5 gives a height of 24 and 1.25 gives 20.
            iconGroup.CaptionControlSize = new Size(100, (int)Math.Round(16 * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor));
            iconGroup.SelectedCategoryChanged += OnIconGroupSelectedCategoryChanged;
        }
        void OnIconGroupSelectedCategoryChanged(object sender, SelectedCategoryChangedEventArgs ea) {
            var group = sender as SvgIconGalleryItemGroup;
            // Passes the group and its newly selected category to the loading service.
            CustomIconsLoadingService.StoreSelectedCategory(group, ea.Value);
        }
        SvgIconDragDropHandler CreateDragDropHandler() {
            return new SvgIconDragDropHandler(this);
        }
        CustomIconsLoadingService CustomIconsLoadingService {
            get { return GetService<CustomIconsLoadingService>(); }
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // At design time no services exist, so gallery and drag-drop setup run only at
            // runtime.
            if(DesignMode) return;
            InitializeGalleries();
            InitializeDragDropHandler();
        }
        void OnColorsGalleryItemCheckedChanged(object sender, GalleryItemEventArgs e) {
            svgIconSurface.ExecuteCommand("SetFillColorCommand", e);
        }
        void OnColorsGalleryCustomColorChanged(object sender, CustomColorChangedEventArgs ea) {
            svgIconSurface.ExecuteCommand("SetCustomColorCommand", ea);
        }
        void OnElementsGalleryItemDoubleClick(object sender, GalleryItemClickEventArgs e) {
            var isIconGallery = e.Gallery == iconGallery.Gallery;
            // Action icons need an icon container in the center area and are ignored otherwise,
            // while main icons are always added; isIconGallery tells AddIcon which kind it
            // received.
            if(!isIconGallery && svgIconSurface.IconService.GetIconContainerByArea(IconArea.Center) == null)
                return;
            var image = e.Item.ImageOptions.SvgImage;
            svgIconSurface.IconService.AddIcon(image, isIconGallery);
        }
        public SvgIconGalleryItemGroup GetGroup(SvgIconKind iconKind) {
            // Returns null when no group has that kind; the designer marks the action gallery's
            // group as ActionIcon.
            return GetIconGalleryGroups().FirstOrDefault(x => x.IconsKind == iconKind);
        }
        public SvgIconGalleryGroupInitializer GetInitializer() {
            if(iconGroupInitializer == null)
                iconGroupInitializer = new SvgIconGalleryGroupInitializer();
            return iconGroupInitializer;
        }
    }
}
