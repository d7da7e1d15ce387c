using System;
using System.Collections.Generic;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Service locator: each window selects its own ApplicationServiceContext, and services are
    /// registered in and resolved from the live context selected last. Unregistering goes to the
    /// context selected last even when it is disposed, so a window torn down after its context
    /// never reaches another window's services.
    /// </summary>
    public static class Services {
        public static void RegisterService<TService, TOwner>(TOwner owner) where TService : class, IService<TOwner>, new() {
            var context = ApplicationServiceContext.Live;
            if(context == null)
                return;
            var service = new TService();
            context.Add(typeof(TService), service);
            service.Initialize(owner);
        }
        public static T GetService<T>() where T : class {
            var context = ApplicationServiceContext.Live;
            return context == null ? null : context.Get(typeof(T)) as T;
        }
        public static void UnregisterService<T>() where T : class {
            ApplicationServiceContext.Current?.Remove(typeof(T));
        }
    }

    /// <summary>
    /// Holds the services of one window. Select makes it current; Dispose disposes its services, and
    /// from then on services resolve from the live context that was selected before it.
    /// </summary>
    public class ApplicationServiceContext : IDisposable {
        readonly Dictionary<Type, IService> services = new Dictionary<Type, IService>();
        ApplicationServiceContext previous;
        bool disposed;

        internal static ApplicationServiceContext Current { get; private set; }
        internal static ApplicationServiceContext Live {
            get {
                var context = Current;
                while(context != null && context.disposed)
                    context = context.previous;
                return context;
            }
        }

        public void Select() {
            if(Current == this)
                return;
            previous = Live;
            Current = this;
        }
        internal void Add(Type type, IService service) {
            Remove(type);
            services[type] = service;
        }
        internal IService Get(Type type) {
            IService service;
            return services.TryGetValue(type, out service) ? service : null;
        }
        internal void Remove(Type type) {
            IService service;
            if(!services.TryGetValue(type, out service))
                return;
            services.Remove(type);
            (service as IDisposable)?.Dispose();
        }
        public void Dispose() {
            foreach(var type in new List<Type>(services.Keys))
                Remove(type);
            disposed = true;
        }
    }
}
