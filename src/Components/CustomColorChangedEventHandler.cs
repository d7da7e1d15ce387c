/*
 * Delegate signature for handlers of a custom color change, taking CustomColorChangedEventArgs.
 */
namespace SvgIconBuilder.Components {
    public delegate void CustomColorChangedEventHandler(object sender, CustomColorChangedEventArgs ea);
}
