/*
 * Inherits all of the base strategy's factory overrides unchanged and adds no behavior.
 */
namespace SvgIconBuilder.Components {
    using SvgIconBuilder.Components;

    class SvgIconSurfaceAdvancedInitializationStrategy : SvgIconSurfaceBaseInitializationStrategy {

    }
}
