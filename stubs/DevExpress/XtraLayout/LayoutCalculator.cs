// Stand-in for DevExpress XtraLayout layout calculation, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout {
    /// <summary>
    /// Places the items of a root group. Every item first gets the size its content needs (never
    /// less than its own Size, within Min/MaxSize when SizeConstraintsType is Custom); hidden
    /// items (LayoutVisibility.Never) take no space.
    /// A plain group keeps its items' rows (items of equal Location.Y) and their order: an item
    /// that grows or shrinks moves the items after it on its row and the rows under it; a row
    /// narrower than the group gives the rest to its first empty space item (else its first
    /// group). A group with LayoutMode.Table puts each item in the cells its
    /// OptionsTableLayoutItem names: an AutoSize column (row) is as wide (high) as its items, an
    /// Absolute one as its definition says; space left over goes to the Percent columns (rows) by
    /// their share, or to all of them alike when there are none.
    /// </summary>
    internal sealed class LayoutCalculator {
        internal struct ArrangedItem {
            public BaseLayoutItem Item;
            /// <summary>The item's rectangle less its padding, in the layout control's coordinates.</summary>
            public Rectangle ContentBounds;
            public bool Visible;
        }

        internal sealed class Result {
            public readonly List<ArrangedItem> Items = new List<ArrangedItem>();
            public Size RootSize;
        }

        readonly Dictionary<BaseLayoutItem, Size> sizes = new Dictionary<BaseLayoutItem, Size>();
        readonly Result result = new Result();

        public static Result Calculate(LayoutControlGroup root) {
            var calculator = new LayoutCalculator();
            Size size = calculator.Measure(root);
            calculator.Arrange(root, new Rectangle(Point.Empty, size), true);
            calculator.result.RootSize = size;
            return calculator.result;
        }

        static bool IsShown(BaseLayoutItem item) {
            return item.Visibility != LayoutVisibility.Never;
        }
        static Size Outer(Size content, Utils.Padding padding) {
            return new Size(content.Width + padding.Left + padding.Right, content.Height + padding.Top + padding.Bottom);
        }
        static Rectangle Inner(Rectangle bounds, Utils.Padding padding) {
            return new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top,
                Math.Max(0, bounds.Width - padding.Left - padding.Right), Math.Max(0, bounds.Height - padding.Top - padding.Bottom));
        }

        Size Measure(BaseLayoutItem item) {
            Size size;
            if(sizes.TryGetValue(item, out size))
                return size;
            size = IsShown(item) ? MeasureCore(item) : Size.Empty;
            sizes[item] = size;
            return size;
        }
        Size MeasureCore(BaseLayoutItem item) {
            var group = item as LayoutControlGroup;
            if(group != null) {
                Size content = group.LayoutMode == LayoutMode.Table ? MeasureTable(group, null) : MeasureFlow(group, null);
                return Outer(content, group.ContentPadding);
            }
            Size size = item.Size;
            var controlItem = item as LayoutControlItem;
            if(controlItem != null && controlItem.Control != null) {
                Size needed = Outer(MeasureControl(controlItem), controlItem.Padding);
                size = new Size(Math.Max(size.Width, needed.Width), Math.Max(size.Height, needed.Height));
            }
            if(item.SizeConstraintsType == SizeConstraintsType.Custom) {
                size.Width = Math.Max(size.Width, item.MinSize.Width);
                size.Height = Math.Max(size.Height, item.MinSize.Height);
                if(item.MaxSize.Width > 0)
                    size.Width = Math.Min(size.Width, item.MaxSize.Width);
                if(item.MaxSize.Height > 0)
                    size.Height = Math.Min(size.Height, item.MaxSize.Height);
            }
            return size;
        }
        /// <summary>A label needs its text; a button at least its text; any other control the size it had when the item got it.</summary>
        static Size MeasureControl(LayoutControlItem item) {
            Control control = item.Control;
            Size size = item.NaturalControlSize;
            var label = control as LabelControl;
            if(label != null) {
                AppearanceObject appearance = label.Appearance;
                Font font = appearance.Options.UseFont ? appearance.GetFont() : label.Font;
                string text = string.IsNullOrEmpty(label.Text) ? " " : label.Text;
                Size textSize;
                if(appearance.TextOptions.WordWrap == WordWrap.Wrap)
                    textSize = TextRenderer.MeasureText(text, font, new Size(Math.Max(1, label.MinimumSize.Width > 0 ? label.MinimumSize.Width : size.Width), int.MaxValue), TextFormatFlags.WordBreak);
                else
                    textSize = TextRenderer.MeasureText(text, font);
                size = new Size(textSize.Width + 4, textSize.Height);
            }
            else if(control is ButtonBase && !string.IsNullOrEmpty(control.Text)) {
                var button = control as SimpleButton;
                Font font = button != null && button.Appearance.Options.UseFont ? button.Appearance.GetFont() : control.Font;
                size.Width = Math.Max(size.Width, TextRenderer.MeasureText(control.Text, font).Width + 16);
            }
            size = new Size(Math.Max(size.Width, control.MinimumSize.Width), Math.Max(size.Height, control.MinimumSize.Height));
            if(control.MaximumSize.Width > 0)
                size.Width = Math.Min(size.Width, control.MaximumSize.Width);
            if(control.MaximumSize.Height > 0)
                size.Height = Math.Min(size.Height, control.MaximumSize.Height);
            return size;
        }

        void Arrange(BaseLayoutItem item, Rectangle bounds, bool visible) {
            visible = visible && IsShown(item);
            var group = item as LayoutControlGroup;
            if(group == null) {
                result.Items.Add(new ArrangedItem { Item = item, ContentBounds = Inner(bounds, item.Padding), Visible = visible });
                return;
            }
            Rectangle content = Inner(bounds, group.ContentPadding);
            var placed = new List<KeyValuePair<BaseLayoutItem, Rectangle>>();
            if(group.LayoutMode == LayoutMode.Table)
                MeasureTable(group, content, placed);
            else
                MeasureFlow(group, content, placed);
            foreach(var pair in placed)
                Arrange(pair.Key, pair.Value, visible);
        }

        /// <summary>
        /// The size of a plain group's items; with <paramref name="content"/> (the group's content
        /// rectangle) the items' rectangles too, rows widened to the content width.
        /// </summary>
        Size MeasureFlow(LayoutControlGroup group, Rectangle? content, List<KeyValuePair<BaseLayoutItem, Rectangle>> placed = null) {
            var rows = new List<List<KeyValuePair<BaseLayoutItem, Rectangle>>>();
            int shiftY = 0, right = 0, bottom = 0;
            foreach(var row in group.Items.GroupBy(i => i.Location.Y).OrderBy(r => r.Key)) {
                int shiftX = 0, height = 0, originalHeight = row.Max(i => i.Size.Height);
                var rowItems = new List<KeyValuePair<BaseLayoutItem, Rectangle>>();
                foreach(BaseLayoutItem item in row.OrderBy(i => i.Location.X)) {
                    var bounds = new Rectangle(new Point(item.Location.X + shiftX, row.Key + shiftY), Measure(item));
                    rowItems.Add(new KeyValuePair<BaseLayoutItem, Rectangle>(item, bounds));
                    shiftX += bounds.Width - item.Size.Width;
                    if(IsShown(item)) {
                        height = Math.Max(height, bounds.Height);
                        right = Math.Max(right, bounds.Right);
                        bottom = Math.Max(bottom, bounds.Bottom);
                    }
                }
                shiftY += height - originalHeight;
                rows.Add(rowItems);
            }
            if(content.HasValue && placed != null) {
                foreach(var row in rows) {
                    var shown = row.Where(p => IsShown(p.Key)).ToList();
                    int extra = content.Value.Width - shown.Select(p => p.Value.Right).DefaultIfEmpty(0).Max();
                    var target = shown.FirstOrDefault(p => p.Key is EmptySpaceItem).Key ?? shown.FirstOrDefault(p => p.Key is LayoutControlGroup).Key;
                    int added = 0;
                    foreach(var pair in row) {
                        Rectangle bounds = pair.Value;
                        bounds.Offset(content.Value.X + added, content.Value.Y);
                        if(extra > 0 && pair.Key == target) {
                            bounds.Width += extra;
                            added = extra;
                        }
                        placed.Add(new KeyValuePair<BaseLayoutItem, Rectangle>(pair.Key, bounds));
                    }
                }
            }
            return new Size(right, bottom);
        }

        /// <summary>
        /// The size of a table group's cells; with <paramref name="content"/> the items'
        /// rectangles too, the columns and rows widened to fill it.
        /// </summary>
        Size MeasureTable(LayoutControlGroup group, Rectangle? content, List<KeyValuePair<BaseLayoutItem, Rectangle>> placed = null) {
            var columns = group.OptionsTableLayoutGroup.ColumnDefinitions.Select(c => Tuple.Create(c.SizeType, c.Width)).ToList();
            var rows = group.OptionsTableLayoutGroup.RowDefinitions.Select(r => Tuple.Create(r.SizeType, r.Height)).ToList();
            if(columns.Count == 0)
                columns.Add(Tuple.Create(SizeType.AutoSize, 0d));
            if(rows.Count == 0)
                rows.Add(Tuple.Create(SizeType.AutoSize, 0d));
            var cells = group.Items.Where(IsShown).Select(item => {
                var options = (item as LayoutControlItem)?.OptionsTableLayoutItem ?? new OptionsTableLayoutItem();
                int column = Math.Max(0, Math.Min(options.ColumnIndex, columns.Count - 1));
                int row = Math.Max(0, Math.Min(options.RowIndex, rows.Count - 1));
                return new {
                    Item = item, Size = Measure(item),
                    Column = column, ColumnSpan = Math.Max(1, Math.Min(options.ColumnSpan, columns.Count - column)),
                    Row = row, RowSpan = Math.Max(1, Math.Min(options.RowSpan, rows.Count - row))
                };
            }).ToList();
            int[] widths = Span(columns, cells.Select(c => Tuple.Create(c.Column, c.ColumnSpan, c.Size.Width)));
            int[] heights = Span(rows, cells.Select(c => Tuple.Create(c.Row, c.RowSpan, c.Size.Height)));
            if(content.HasValue && placed != null) {
                Fill(columns, widths, content.Value.Width);
                Fill(rows, heights, content.Value.Height);
                foreach(var cell in cells) {
                    int x = content.Value.X + widths.Take(cell.Column).Sum(), y = content.Value.Y + heights.Take(cell.Row).Sum();
                    var bounds = new Rectangle(x, y, widths.Skip(cell.Column).Take(cell.ColumnSpan).Sum(), heights.Skip(cell.Row).Take(cell.RowSpan).Sum());
                    placed.Add(new KeyValuePair<BaseLayoutItem, Rectangle>(cell.Item, bounds));
                }
                // Hidden items get no cell; they are still arranged, so their controls hide.
                foreach(BaseLayoutItem item in group.Items.Where(i => !IsShown(i)))
                    placed.Add(new KeyValuePair<BaseLayoutItem, Rectangle>(item, new Rectangle(content.Value.Location, Size.Empty)));
            }
            return new Size(widths.Sum(), heights.Sum());
        }
        /// <summary>The lengths of the columns (rows) that hold the items (index, span, length).</summary>
        static int[] Span(List<Tuple<SizeType, double>> definitions, IEnumerable<Tuple<int, int, int>> items) {
            int[] lengths = definitions.Select(d => d.Item1 == SizeType.Absolute ? (int)d.Item2 : 0).ToArray();
            var list = items.ToList();
            foreach(var item in list.Where(i => i.Item2 == 1 && definitions[i.Item1].Item1 == SizeType.AutoSize))
                lengths[item.Item1] = Math.Max(lengths[item.Item1], item.Item3);
            foreach(var item in list.Where(i => i.Item2 > 1)) {
                int need = item.Item3 - lengths.Skip(item.Item1).Take(item.Item2).Sum();
                if(need <= 0)
                    continue;
                var targets = Enumerable.Range(item.Item1, item.Item2).Where(i => definitions[i].Item1 == SizeType.AutoSize).ToList();
                if(targets.Count == 0)
                    targets = Enumerable.Range(item.Item1, item.Item2).ToList();
                for(int i = 0; i < targets.Count; i++)
                    lengths[targets[i]] += need / targets.Count + (i < need % targets.Count ? 1 : 0);
            }
            return lengths;
        }
        /// <summary>Gives the space beyond the lengths to the Percent definitions by their share, else to all alike.</summary>
        static void Fill(List<Tuple<SizeType, double>> definitions, int[] lengths, int total) {
            int extra = total - lengths.Sum();
            if(extra <= 0)
                return;
            double[] weights = definitions.Select(d => d.Item1 == SizeType.Percent && d.Item2 > 0 ? d.Item2 : 0d).ToArray();
            if(weights.Sum() == 0)
                weights = weights.Select(w => 1d).ToArray();
            double share = weights.Sum();
            int given = 0, last = Array.FindLastIndex(weights, w => w > 0);
            for(int i = 0; i < lengths.Length; i++) {
                if(weights[i] == 0)
                    continue;
                int part = i == last ? extra - given : (int)(extra * weights[i] / share);
                lengths[i] += part;
                given += part;
            }
        }
    }
}
