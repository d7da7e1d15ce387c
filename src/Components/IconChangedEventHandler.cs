/*
 * Delegate signature for handlers of an icon change, taking IconChangedEventArgs.
 */
namespace SvgIconBuilder.Components {
    public delegate void IconChangedEventHandler(object sender, IconChangedEventArgs ea);
}
