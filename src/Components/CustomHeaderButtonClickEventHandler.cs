/*
 * Delegate signature for handlers of a custom header button click.
 */
namespace SvgIconBuilder.Components {
    public delegate void CustomHeaderButtonClickEventHandler(object sender, CustomHeaderButtonClickEventArgs ea);
}
