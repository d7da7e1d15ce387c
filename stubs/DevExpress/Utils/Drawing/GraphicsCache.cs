// Stand-in for DevExpress.Utils.Drawing, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing {
    /// <summary>
    /// Wraps a Graphics for one paint pass and owns the brushes handed out during it.
    /// </summary>
    public class GraphicsCache : IDisposable {
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        public GraphicsCache(Graphics graphics) {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        internal SolidBrush GetSolidBrush(Color color) {
            SolidBrush brush;
            if(!brushes.TryGetValue(color, out brush)) {
                brush = new SolidBrush(color);
                brushes.Add(color, brush);
            }
            return brush;
        }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, Size maxSize) {
            if(string.IsNullOrEmpty(text))
                return SizeF.Empty;
            return Graphics.MeasureString(text, font, new SizeF(maxSize.Width, maxSize.Height), format);
        }
        /// <summary>Fills the rectangle with the appearance's back colour.</summary>
        public void FillRectangle(AppearanceObject appearance, Rectangle rect) {
            if(appearance == null || appearance.BackColor.IsEmpty)
                return;
            Graphics.FillRectangle(GetSolidBrush(appearance.BackColor), rect);
        }
        public void Dispose() {
            foreach(SolidBrush brush in brushes.Values)
                brush.Dispose();
            brushes.Clear();
        }
    }

    [Flags]
    public enum ObjectState {
        Normal = 0,
        Hot = 1,
        Pressed = 2,
        Disabled = 4
    }

    public enum ImageLayoutMode {
        Stretch = 1,
        MiddleCenter = 2
    }

    /// <summary>What a painter draws: the bounds, the state and the cache of the paint pass.</summary>
    public class ObjectInfoArgs {
        internal GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache != null ? Cache.Graphics : null; } }
        public Rectangle Bounds { get; set; }
        public virtual ObjectState State { get; set; }
    }

    public class ObjectPainter {
        /// <summary>Binds the info to the cache of this pass, then lets the painter draw it.</summary>
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info) {
            if(painter == null || info == null)
                return;
            GraphicsCache oldCache = info.Cache;
            info.Cache = cache;
            try {
                painter.DrawObject(info);
            }
            finally {
                info.Cache = oldCache;
            }
        }
        public virtual void DrawObject(ObjectInfoArgs e) {
        }
    }
}
