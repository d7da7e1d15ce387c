/*
 * Creates the surface's parts by requested type through a strategy object. The strategy fills a
 * dictionary mapping each supported type to a creator. Each creator calls the matching abstract
 * Create method and passes the result through an Init overload that, by default, returns it
 * unchanged. Only the eight registered types can be requested.
 */
using DevExpress.XtraDiagram.Adorners;
using System;
using System.Collections.Generic;

namespace SvgIconBuilder.Components {
	public class SvgIconSurfaceItemsFactory {
        SvgIconSurface owner;
        readonly SvgIconSurfaceInitializationStrategy InitializationStrategy;

        public SvgIconSurfaceItemsFactory(SvgIconSurface surface) {
            owner = surface;
            InitializationStrategy = SvgIconSurfaceInitializationStrategy.Create();
        }

        public T Create<T>() where T : class {
            // Throws KeyNotFoundException for a type that was not registered; the cast to T
            // succeeds because each creator returns the type it is keyed by.
            return (T)InitializationStrategy.Initializers[typeof(T)](owner);
        }
	}

    abstract class SvgIconSurfaceInitializationStrategy {
        protected abstract SvgElementShape CreateShape(SvgIconSurface surface);
        protected abstract SvgElementContainer CreateContainer(SvgIconSurface surface);
        protected abstract SvgIconSurfaceController CreateController(SvgIconSurface surface);
        protected abstract SvgIconSurfaceViewInfo CreateViewInfo(SvgIconSurface surface);
        protected abstract DiagramAdornerFactory CreateAdornerFactory(SvgIconSurface surface);
        protected abstract SvgIconSurfaceHandler CreateHandler(SvgIconSurface surface);
        protected abstract SvgElementContainerSelectionInfo CreateIconSelectionInfo(SvgIconSurface surface);
        protected abstract SvgElementShapeSelectionPainter CreateElementShapeSelectionPainter(SvgIconSurface surface);
        
        /// <summary>
        /// Always false, so Create always returns the base strategy.
        /// </summary>
        public static bool IsAdvancedInitialization { get { return false; } }

        public static SvgIconSurfaceInitializationStrategy Create() {
            if(!IsAdvancedInitialization)
                return new SvgIconSurfaceBaseInitializationStrategy();
            return new SvgIconSurfaceAdvancedInitializationStrategy();
        }

        /// <summary>
        /// Registration runs in the base constructor, but the lambdas only call the abstract Create
        /// methods when a part is requested, not during construction.
        /// </summary>
        public SvgIconSurfaceInitializationStrategy() {
            Initializers = new Dictionary<Type, Func<SvgIconSurface, object>>();
            RegisterItemCreators();
        }
        public Dictionary<Type, Func<SvgIconSurface, object>> Initializers { get; private set; }

        void RegisterItemCreators() {
            // Each Init call binds at compile time to the overload for that Create method's return
            // type, so a subclass can post-process one part type by overriding its overload.
            Initializers.Add(typeof(SvgElementShape), (s) => Init(CreateShape(s)));
            Initializers.Add(typeof(SvgElementContainer), (s) => Init(CreateContainer(s)));
            Initializers.Add(typeof(SvgIconSurfaceController), (s) => Init(CreateController(s)));
            Initializers.Add(typeof(SvgIconSurfaceViewInfo), (s) => Init(CreateViewInfo(s)));
            Initializers.Add(typeof(DiagramAdornerFactory), (s) => Init(CreateAdornerFactory(s)));
            Initializers.Add(typeof(SvgIconSurfaceHandler), (s) => Init(CreateHandler(s)));
            Initializers.Add(typeof(SvgElementContainerSelectionInfo), (s) => Init(CreateIconSelectionInfo(s)));
            Initializers.Add(typeof(SvgElementShapeSelectionPainter), (s) => Init(CreateElementShapeSelectionPainter(s)));
        }

        protected virtual object Init(SvgElementShape shape) { return shape; }
        protected virtual object Init(SvgElementContainer container) { return container; }
        protected virtual object Init(SvgIconSurfaceController controller) { return controller; }
        protected virtual object Init(SvgIconSurfaceViewInfo viewInfo) { return viewInfo; }
        protected virtual object Init(DiagramAdornerFactory adornerFactory) { return adornerFactory; }
        protected virtual object Init(SvgIconSurfaceHandler handler) { return handler; }
        protected virtual object Init(SvgElementContainerSelectionInfo iconSelectionInfo) { return iconSelectionInfo; }
        protected virtual object Init(SvgElementShapeSelectionPainter elementShapeSelectionPainter) { return elementShapeSelectionPainter; }
    }
}
