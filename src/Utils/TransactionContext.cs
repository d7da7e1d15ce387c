using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.XtraDiagram;
using SvgIconBuilder.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// Instance of this class can be used to perform of several successive operations under one undo/redo operation
    /// </summary>
    public class TransactionContext : IDisposable {
        /// <summary>
        /// List of transaction executions. Through this transactions the changes operations will be performed
        /// </summary>
        private List<Action<ITransaction>> nestedTransactions;
        /// <summary>
        /// The root diagram is captured when the context is created, so every queued action applies
        /// to that diagram.
        /// </summary>
        private IDiagramControl diagram; 

        /// <summary>
        /// Creates new instance of <see cref="TransactionContext"/>
        /// </summary>
        /// <param name="item">Any diagram item to get root diagram instance</param>
        public TransactionContext(DiagramItem item) {
            diagram = item.GetRootDiagram();
            nestedTransactions = new List<Action<ITransaction>>();
        }
        
        /// <summary>
        /// Closes transaction and performs the not yet executed transactions
        /// </summary>
        public void Dispose() {
            // Queued actions run in the order they were added, inside one undoable action. If
            // nothing was queued, it still runs with no actions.
            SelectionActions.Execute(diagram, t => {
                nestedTransactions.ForEach(n => n.Invoke(t));
            }, DevExpress.Diagram.Core.Native.TransactionContext.Undo, null, false, null);
            // Once disposed, the context drops its diagram, so it cannot be reused after that.
            diagram = null;
        }

        /// <summary>
        /// Notifies transaction to perform operation on close
        /// </summary>
        /// <param name="action">The action to be performed under transaction</param>
        public void Execute(Action<ITransaction> action) {
            // Adding an action only queues it; it does not run here. Work queued after Dispose
            // will never run.
            nestedTransactions.Add(action);
        }

        /// <summary>
        /// Notifies context to perform <paramref name="item"/> property change
        /// </summary>
        /// <typeparam name="T">The <see cref="DiagramItem"/> type which should be changed</typeparam>
        /// <typeparam name="R">The property type</typeparam>
        /// <param name="item">The <see cref="DiagramItem"/></param>
        /// <param name="propertyGetter">The <see cref="Expression"/> to get property</param>
        /// <param name="value">The new value for property</param>
        public void SetProperty<T, R>(T item, Expression<Func<T, R>> propertyGetter, R value) where T : DiagramItem {

            // The item is captured at queue time, and the descriptor is looked up when the queued
            // action runs.
            Execute(t => {
                DiagramPropertyActions.SetItemProperty(t, item, value, GetDescriptor(item, propertyGetter));
            });
        }

        /// <summary>
        /// Notifies context to perform nested property change
        /// </summary>
        /// <typeparam name="T">The <see cref="DiagramItem"/> type</typeparam>
        /// <typeparam name="P">The <see cref="IDiagramItemFinderSupport{T}"/> type whick is inside <typeparamref name="T"/></typeparam>
        /// <typeparam name="R">The property type whick is inside <typeparamref name="P"/></typeparam>
        /// <param name="item">The <see cref="DiagramItem"/> instance</param>
        /// <param name="nestedPropertyGetter">The nested <see cref="DiagramItem"/> property getter <see cref="Func{T, TResult}"/></param>
        /// <param name="propertyGetter">The nested <see cref="IDiagramItemFinderSupport{T}"/> property getter <see cref="Func{T, TResult}"/></param>
        /// <param name="value">The new value</param>
        public void SetNestedProperty<T, P, R>(T item, Func<T, P> nestedPropertyGetter, Expression<Func<P, R>> propertyGetter, R value) where T : DiagramItem where P : IDiagramItemFinderSupport<P> {

            // The nested object is read now, when the change is queued. Later changes then target
            // this instance rather than one read when the action runs.
            P nestedProp = nestedPropertyGetter.Invoke(item);


            Execute(t => {
                // A finder is passed along so the undo and redo steps can find the nested object
                // again by its path in the diagram instead of holding a reference to it.
                PropertyActions.SetProperty<P>(t, value, nestedProp,
                    GetDescriptor(nestedProp, propertyGetter), GetExtendedFinder<P>, null);
            });
        }

        private static ExtendedDiagramItemFinder<P> GetExtendedFinder<P>(P item) where P : IDiagramItemFinderSupport<P> {
            return new ExtendedDiagramItemFinder<P>(item);
        }

        /// <summary>
        /// Gets the <see cref="PropertyDescriptor"/> from property getter <see cref="Expression"/>
        /// </summary>
        /// <typeparam name="T">The instance type</typeparam>
        /// <typeparam name="P">The property type from <paramref name="propertyGetExpression"/> expression</typeparam>
        /// <param name="instance">The instance which contains the property</param>
        /// <param name="propertyGetExpression">The expression to get set property from <paramref name="instance"/></param>
        /// <returns><see cref="PropertyDescriptor"/></returns>
        public static PropertyDescriptor GetDescriptor<T, P>(T instance, Expression<Func<T, P>> propertyGetExpression) {

            // A missing expression or an unknown property name returns null. The caller must pass
            // a real member access.
            if(propertyGetExpression == null) {
                return null;
            }

            var propName = GetPropertyName(propertyGetExpression);

            // Properties are looked up through TypeDescriptor, so names registered for the
            // instance at runtime can be found too.
            var props = TypeDescriptor.GetProperties(instance);

            foreach(PropertyDescriptor prop in props) {
                if(prop.Name == propName) {
                    return prop;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the property name from property getter <see cref="Expression"/>
        /// </summary>
        /// <typeparam name="T">The instance type</typeparam>
        /// <typeparam name="P">The property type from <paramref name="propertyGetExpression"/> expression</typeparam>
        /// <param name="propertyGetExpression">The expression to get set property from an instance of <typeparamref name="T"/> type</param>
        /// <returns>The property name or null</returns>
        private static string GetPropertyName<T, P>(Expression<Func<T, P>> propertyGetExpression) {

            // Only a plain member access such as x => x.Prop yields a name. Conversions and method
            // calls give null.
            var body = propertyGetExpression.Body as MemberExpression;


            if(body == null) {
                return null;
            }

            return body.Member.Name;
        }
    }

    /// <summary>
    /// Extended version of <see cref="IItemFinder{T}"/> for specific diagram item type <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T">The type of the diagram item</typeparam>
    internal class ExtendedDiagramItemFinder<T> : EquatableObject<ExtendedDiagramItemFinder<T>>, IItemFinder<T> where T : IDiagramItemFinderSupport<T> {
        /// <summary>
        /// The <see cref="IDiagramItem"/> path
        /// </summary>
        internal readonly DiagramItemFinderPath Path;

        /// <summary>
        /// The diagram containing the <see cref="IDiagramItem"/>
        /// </summary>
        readonly IDiagramControl diagram;

        /// <summary>
        /// The <see cref="Func{T, TResult}"/> to get item property
        /// </summary>
        Func<IDiagramItem, T> itemPropertyGetter;

        /// <summary>
        /// The expression to get item property
        /// </summary>
        Expression<Func<IDiagramItem, T>> itemPropertyGetterExp;

        /// <summary>
        /// Initialize <see cref="ExtendedDiagramItemFinder{T}"/> with specific <paramref name="item"/> of type <typeparamref name="T"/>
        /// </summary>
        /// <param name="item">diagram item</param>
        public ExtendedDiagramItemFinder(T item) {
            this.diagram = item.DiagramItem.GetRootDiagram();
            // Items that are not attached to any diagram cannot be tracked, so building a finder
            // for one fails at once.
            if(diagram == null)
                throw new System.InvalidOperationException();
            this.Path = DiagramItemFinderPath.CreateSimple(item.DiagramItem);
            itemPropertyGetterExp = item.GetInstance();
            // The compiled getter is used for lookups, and the original expression is kept so
            // equality can compare its text.
            itemPropertyGetter = item.GetInstance().Compile();
        }

        /// <inheritdoc/>
        public T FindItem() {
            // The path is resolved on each call, so the finder still works after undo replaces the
            // diagram items.
            var diagramItem = Path.FindItem(diagram, diagram.Items());

            return itemPropertyGetter.Invoke(diagramItem);
        }

        /// <inheritdoc/>
        protected override bool Equals(ExtendedDiagramItemFinder<T> other) {
            // Two finders are equal when they use the same diagram, the same path and an
            // expression with the same text.
            return diagram == other.diagram && Path.Equals(other.Path) && itemPropertyGetterExp.ToString() == other.itemPropertyGetterExp.ToString();
        }
    }
}
