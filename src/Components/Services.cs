using System;
using System.Collections.Generic;

namespace SvgIconBuilder.Components {
    /// <summary>
    /// Service locator: each window selects its own ApplicationServiceContext, and services are
    /// registered in and resolved from the context selected at the time of the call.
    /// </summary>
    public static class Services {
        public static void RegisterService<TService, TOwner>(TOwner owner) where TService : class, IService<TOwner>, new() {
            var context = ApplicationServiceContext.Current;
            if(context == null)
                return;
            var service = new TService();
            context.Add(typeof(TService), service);
            service.Initialize(owner);
        }
        public static T GetService<T>() where T : class {
            var context = ApplicationServiceContext.Current;
            return context == null ? null : context.Get(typeof(T)) as T;
        }
        public static void UnregisterService<T>() where T : class {
            ApplicationServiceContext.Current?.Remove(typeof(T));
        }
    }

    /// <summary>
    /// Holds the services of one window. Select makes it current; Dispose disposes its services and
    /// gives the current role back to the context that was selected before it.
    /// </summary>
    public class ApplicationServiceContext : IDisposable {
        readonly Dictionary<Type, IService> services = new Dictionary<Type, IService>();
        ApplicationServiceContext previous;

        internal static ApplicationServiceContext Current { get; private set; }

        public void Select() {
            if(Current == this)
                return;
            previous = Current;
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
            if(Current == this)
                Current = previous;
        }
    }
}
