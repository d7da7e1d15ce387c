using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils.Svg;
using DevExpress.Utils;
using DevExpress.XtraDiagram;
using SvgIconBuilder.Components;
using DevExpress.Diagram.Core.InteractiveLayout;
using System.Windows;
using System.Drawing.Drawing2D;

namespace SvgIconBuilder.Utils {
    /// <summary>
    /// A set of methods used to transform the diagram items
    /// </summary>
    public static partial class DiagramItemTransformHelper {
        /// <summary>
        /// Changes the style of <see cref="DiagramItem"/>
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="style">the new style name</param>
        public static void SetStyle(DiagramItem item, string style) {
            // Every style change made below is queued on one transaction, so the whole call
            // becomes a single undo step, and it runs only once the transaction is disposed.
            PerformUnderTransaction(item, (transaction) => {
                ForEach<SvgElementShape>(item, (shape) => {
                    // A shape that already has this style and no custom fill gets no queued
                    // change, which keeps empty property actions out of the undo group.
                    if(shape.Style.StyleName == style && shape.Style.UseCustomFillColor == false) {
                        return;
                    }

                    // Fill reverts to the style color by clearing the custom-fill flag, so both
                    // properties are queued together and undo restores them as a pair.
                    transaction.SetNestedProperty(shape, x => x.Style, n => n.StyleName, style);
                    transaction.SetNestedProperty(shape, x => x.Style, n => n.UseCustomFillColor, false);
                });
            });
        }

        /// <summary>
        /// Changes the stroke color of <see cref="DiagramItem"/>
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="strokeColor">the new stroke color</param>
        /// <param name="asCustomColor">the stroke color is custom</param>
        public static void SetStroke(DiagramItem item, Color strokeColor, bool asCustomColor = false) {
            PerformUnderTransaction(item, (transaction) => {
                ForEach<SvgElementShape>(item, (shape) => {
                    // A shape is skipped only when both the color and the custom flag already
                    // match; if either differs, both are written again.
                    if(shape.Style.StrokeColor == strokeColor && shape.Style.UseCustomStrokeColor == asCustomColor) {
                        return;
                    }

                    transaction.SetNestedProperty(shape, (x) => x.Style, (n) => n.StrokeColor, strokeColor);
                    transaction.SetNestedProperty(shape, (x) => x.Style, (n) => n.UseCustomStrokeColor, asCustomColor);
                });
            });
        }

        /// <summary>
        /// Changes the fill color of <see cref="DiagramItem"/>
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="fillColor">the new fill color</param>
        /// <param name="asCustomColor">the fill color is custom</param>
        public static void SetFill(DiagramItem item, Color fillColor, bool asCustomColor = false) {
            PerformUnderTransaction(item, (transaction) => {
                ForEach<SvgElementShape>(item, (shape) => {
                    // The check is the same as for stroke. A shape whose fill already matches adds
                    // nothing to the undo group.
                    if(shape.Style.FillColor == fillColor && shape.Style.UseCustomFillColor == asCustomColor) {
                        return;
                    }

                    transaction.SetNestedProperty(shape, (x) => x.Style, (n) => n.FillColor, fillColor);
                    transaction.SetNestedProperty(shape, (x) => x.Style, (n) => n.UseCustomFillColor, asCustomColor);
                });
            });
        }

        /// <summary>
        /// Sets the <paramref name="padding"/> to the container content
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="padding">the padding to set to the container content</param>
        public static void SetContentPaddingValue(DiagramItem item, PaddingF? padding) {
            // Each container is rebuilt on its own. Its current child shapes are rendered to one
            // image, re-padded, and split back into new shapes.
            DiagramItemTransformHelper.ForEach<SvgElementContainer>(item, iconContainer => {
                // PaddingF? compares by value, so a null padding equals only another null, and a
                // container already at the requested padding is left untouched.
                if(iconContainer.ContentPadding == padding) {
                    return;
                }

                var surface = iconContainer.GetDiagram() as SvgIconSurface;
                var iconContainerImage = SvgImageGenerator.BuildSvgImageFrom(new[] { iconContainer }, iconContainer.Bounds);

                // A null padding falls back to the container's original padding, which restores
                // its default spacing.
                surface.IconService.AdjustIconImageToViewport(ref iconContainerImage, iconContainer.Area == IconArea.Center, padding ?? iconContainer.OriginalContentPadding);

                var newItems = SvgImageGenerator.GenerateSvgElementShapesFrom(iconContainerImage, surface.IconService.GenerationParameters).ToList();
                // New shapes are registered with the icon service before they are added, while the
                // old ones are removed in the same action.
                newItems.ForEach(s => surface.IconService.RegisterSvgElementShape(s.Shape));

                var iconContainerItemAddInfos = newItems.Select((el, i) => new ItemAddInfo(el, iconContainer)).ToArray();

                // Removing the old children, adding the rebuilt ones and storing the padding all
                // happen in one undoable action, and the container stays selected afterwards.
                SelectionActions.Execute(surface, t => {
                    AddRemoveDiagramItemActions.RemoveItems(t, surface, iconContainer.Items);
                    AddRemoveDiagramItemActions.AddItems(t, surface, iconContainerItemAddInfos);

                    DiagramPropertyActions.SetItemProperty(t, iconContainer, padding, TransactionContext.GetDescriptor<SvgElementContainer, PaddingF?>(iconContainer, c => c.ContentPadding));
                }, DevExpress.Diagram.Core.Native.TransactionContext.Undo, null, true, RestoreSelectionInfo.RestoreSpecificItems(iconContainer));
            });
        }

        /// <summary>
        /// Flips the <paramref name="item"/> 
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        public static void Flip(DiagramItem item) {
            PerformUnderTransaction(item, (transaction) => {
                // Any element that is not an SvgElementShape is treated as an SvgElementContainer.
                // No other element type is expected here.
                ForEachElement(item, x => {
                    if(x is SvgElementShape) {
                        var shape = x as SvgElementShape;
                        var flip = !shape.Flip;
                        transaction.SetProperty(shape, s => s.Flip, flip);
                    }

                    else {
                        var container = x as SvgElementContainer;

                        // This matrix mirrors x inside the container's width: x' = Width - x. With
                        // Width 32, a child spanning x 4 to 10 ends up spanning 22 to 28.
                        var matrix = new Matrix(-1, 0, 0, 1, container.Width, 0);

                        foreach(var childItem in container.Items) {
                            var newBounds = childItem.Bounds;

                            float left = newBounds.Left,
                            right = newBounds.Right,
                            top = newBounds.Top,
                            bottom = newBounds.Bottom;

                            PointF[] points = { new PointF(left, top), new PointF(right, top), new PointF(right, bottom), new PointF(left, bottom) };

                            matrix.TransformPoints(points);

                            // Mirroring turns the top-right corner into the new top-left one.
                            // Width and height stay as they were.
                            newBounds.Location = points[1];

                            transaction.SetProperty(childItem, s => s.Bounds, newBounds);
                        }

                        var tmpContentPadding = container.OriginalContentPadding;
                        if(tmpContentPadding != null) {
                            var value = tmpContentPadding.Value;
                            // Left and right padding swap places so the content margins follow the
                            // mirrored layout.
                            tmpContentPadding = new PaddingF(value.Right, value.Left, value.Top, value.Bottom);
                        }
                        transaction.SetProperty(container, s => s.OriginalContentPadding, tmpContentPadding);
                    }
                });
            });
        }

        /// <summary>
        /// Rotates the <paramref name="item"/> left
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        public static void Rotate(DiagramItem item) {
            // Index i holds the angle that follows index i-1 on a left turn, so the sequence is 0
            // -> 270 -> 180 -> 90.
            float[] rotateAngles = new[] { 0f, 270f, 180f, 90f };
            PerformUnderTransaction(item, (transaction) => {
                if(item is SvgElementContainer) {
                    var container = item as SvgElementContainer;
                    var tmpContentPadding = container.OriginalContentPadding;
                    if(tmpContentPadding != null) {
                        var value = tmpContentPadding.Value;
                        // The padding sides turn left together with the content: the old Top, Bottom,
                        // Right and Left become the new Left, Right, Top and Bottom.
                        tmpContentPadding = new PaddingF(value.Top, value.Bottom, value.Right, value.Left);
                    }
                    transaction.SetProperty(container, c => c.OriginalContentPadding, tmpContentPadding);

                    var shapes = new List<DiagramShape>();
                    ForEach<DiagramShape>(item, (x) => {
                        shapes.Add(x);
                    });

                    // The container turns its shapes about its own center, so its children stay
                    // inside its bounds.
                    var rotationCenter = new System.Windows.Point(container.X + container.Width / 2, container.Y + container.Height / 2);
                    transaction.Execute((t) => {
                        // Rotation is queued and runs inside the grouped transaction. -90 turns
                        // the shapes to the left, matching the angle table below.
                        DiagramControlRotationActions.RotateItems(item.GetRootDiagram(), shapes, -90, ItemsActionSource.Keyboard, rotationCenter, false, new
                            TransactionWithContext(t, DevExpress.Diagram.Core.Native.TransactionContext.Undo | DevExpress.Diagram.Core.Native.TransactionContext.CheckBlock));
                    });

                    return;
                }

                ForEach<DiagramShape>(item, (s) => {
                    // The new angle is queued on the transaction, so undo restores the old one. An
                    // angle that is 90 or outside the table has no successor there, so
                    // FirstOrDefault returns 0.
                    transaction.SetProperty(s, x => x.Angle, rotateAngles.Where((_, i) => i > 0 && rotateAngles[i - 1] == s.Angle).FirstOrDefault());
                });
            });
        }

        /// <summary>
        /// Moves <paramref name="item"/> to the <paramref name="direction"/> with pixel size
        /// </summary>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="direction"><see cref="Direction"/> to move to</param>
        /// <param name="px">pixel to move size value</param>
        public static void Shift(DiagramItem item, Direction direction, int px = 1) {
            PerformUnderTransaction(item, transaction => {
                // Each direction adds its own offset. Screen y grows downward, so Up is -px, and
                // px 0 leaves the bounds as they are.
                var offset = PointF.Empty;

                if(direction == Direction.Down) {
                    offset.Y += px;
                }

                if(direction == Direction.Left) {
                    offset.X += -px;
                }

                if(direction == Direction.Right) {
                    offset.X += px;
                }

                if(direction == Direction.Up) {
                    offset.Y += -px;
                }

                var bounds = item.Bounds;
                bounds.Offset(offset);

                transaction.SetProperty(item, x => x.Bounds, bounds);
            });
        }

        /// <summary>
        /// Execute <paramref name="action"/> under one transaction
        /// </summary>
        /// <remarks>
        /// Use this method to group item set operations under transactions
        /// </remarks>
        /// <param name="item"><see cref="DiagramItem"/> item</param>
        /// <param name="action">set behaviour</param>
        private static void PerformUnderTransaction(DiagramItem item, Action<TransactionContext> action) {
            // Disposing the context runs every queued change as one undo step. Nothing is applied
            // until the using block ends.
            using(var transaction = new TransactionContext(item)) {
                action.Invoke(transaction);
            }
        }

        /// <summary>
        /// Performs <paramref name="action"/> action for each internal element of <paramref name="item"/> which is sub-type of <see cref="DiagramItem"/>
        /// </summary>
        /// <typeparam name="T">DiagramItem descendants</typeparam>
        /// <param name="item">diagram item type of <typeparamref name="T"/></param>
        /// <param name="action">the callback to perform on the item inside <paramref name="item"/></param>
        internal static void ForEach<T>(DiagramItem item, Action<T> action) where T : DiagramItem {
            ForEachElement(item, (x) => {
                // Elements of other types are skipped without notice, so a call whose type matches
                // nothing does nothing.
                if(x is T element) {
                    action.Invoke(element);
                }
            });
        }
    }
}
