/*
 * Delegate signature for handlers of a selected category change.
 */
using SvgIconBuilder.Frames;

namespace SvgIconBuilder.Components {
    public delegate void SelectedCategoryChangedEventHandler(object sender, SelectedCategoryChangedEventArgs ea);
}
