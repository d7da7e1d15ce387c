/*
 * Untyped marker interface, plus a disposable generic service initialized from a provider of type
 * TOwn.
 */
using System;

namespace SvgIconBuilder.Components {
    public interface IService { }
    public interface IService<in TOwn> : IService, IDisposable{
        void Initialize(TOwn provider);
    }
}
