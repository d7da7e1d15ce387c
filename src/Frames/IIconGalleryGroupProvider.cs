/*
 * Supplies the gallery group for a given icon kind, and a group initializer.
 */
using DevExpress.XtraBars.Ribbon;

namespace SvgIconBuilder.Frames {
    public interface IIconGalleryGroupProvider {
        SvgIconBuilder.Components.SvgIconGalleryItemGroup GetGroup(SvgIconKind iconKind);
        SvgIconGalleryGroupInitializer GetInitializer();
    }
}
