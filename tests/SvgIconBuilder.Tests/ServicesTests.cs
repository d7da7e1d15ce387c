using SvgIconBuilder.Components;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class ServicesTests {
        class OwnedService : IService<string> {
            public string Owner;
            public bool Disposed;
            public void Initialize(string owner) { Owner = owner; }
            public void Dispose() { Disposed = true; }
        }

        [Fact]
        public void AServiceBelongsToTheContextSelectedWhenItWasRegistered() {
            var first = new ApplicationServiceContext();
            first.Select();
            Services.RegisterService<OwnedService, string>("first window");
            var service = Services.GetService<OwnedService>();
            Assert.Equal("first window", service.Owner);

            var second = new ApplicationServiceContext();
            second.Select();
            Assert.Null(Services.GetService<OwnedService>());
            second.Dispose();

            Assert.Same(service, Services.GetService<OwnedService>());
            first.Dispose();
            Assert.True(service.Disposed);
        }

        [Fact]
        public void UnregisterDisposesTheServiceAndGetReturnsNull() {
            using(var context = new ApplicationServiceContext()) {
                context.Select();
                Services.RegisterService<OwnedService, string>("window");
                var service = Services.GetService<OwnedService>();
                Services.UnregisterService<OwnedService>();
                Assert.True(service.Disposed);
                Assert.Null(Services.GetService<OwnedService>());
            }
        }
    }
}
