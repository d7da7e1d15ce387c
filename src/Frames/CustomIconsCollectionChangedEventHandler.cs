/*
 * Delegate signature for handlers of a change to the custom icons collection.
 */
using DevExpress.Utils;
using SvgIconBuilder.Components;

namespace SvgIconBuilder.Frames {
    public delegate void CustomIconsCollectionChangedEventHandler(object sender, CustomIconsCollectionChangedEventArgs ea);
}
