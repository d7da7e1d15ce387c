/*
 * Contract exposing a diagram item plus an expression tree that maps a diagram item to T.
 */
using System;
using DevExpress.Diagram.Core;
using System.Linq.Expressions;

namespace SvgIconBuilder.Components {
    public interface IDiagramItemFinderSupport<T> {
        IDiagramItem DiagramItem { get; }
        Expression<Func<IDiagramItem, T>> GetInstance();
    }
}
