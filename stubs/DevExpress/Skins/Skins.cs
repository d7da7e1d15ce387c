// Stand-in for DevExpress.Skins, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Skins.Info;
using DevExpress.Utils.Drawing;

namespace DevExpress.Skins {
    /// <summary>Something that names the skin to paint with (a look-and-feel object).</summary>
    public interface ISkinProvider {
    }

    /// <summary>The screen's DPI relative to 96 DPI.</summary>
    public class DpiProvider {
        static readonly DpiProvider defaultProvider = new DpiProvider();
        float? scaleFactor;

        public static DpiProvider Default { get { return defaultProvider; } }

        /// <summary>1 at 96 DPI, 1.5 at 144 DPI; read from the screen once.</summary>
        public float DpiScaleFactor {
            get {
                if(!scaleFactor.HasValue)
                    scaleFactor = ReadScreenScaleFactor();
                return scaleFactor.Value;
            }
        }
        static float ReadScreenScaleFactor() {
            try {
                using(Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    return g.DpiX / 96f;
            }
            catch(Exception) {
                // No screen to ask (for example no display): the default 96 DPI.
                return 1f;
            }
        }
    }

    /// <summary>Keeps the skins registered by the application, by name.</summary>
    public class SkinManager {
        static readonly SkinManager defaultManager = new SkinManager();
        readonly Dictionary<string, SkinBlobXmlCreator> skins = new Dictionary<string, SkinBlobXmlCreator>(StringComparer.OrdinalIgnoreCase);

        public static SkinManager Default { get { return defaultManager; } }

        /// <summary>Records the skin under its name; a later registration of the name replaces it.</summary>
        public void RegisterSkin(SkinBlobXmlCreator creator) {
            if(creator == null)
                throw new ArgumentNullException(nameof(creator));
            skins[creator.SkinName] = creator;
        }
        internal bool IsRegistered(string skinName) {
            return skinName != null && skins.ContainsKey(skinName);
        }
    }

    /// <summary>Padding of a skin element's content.</summary>
    public class SkinPaddingEdges {
        public int Left { get; internal set; }
    }

    /// <summary>One part of a skin (for example a form caption).</summary>
    public class SkinElement {
        internal SkinElement(string name) {
            ElementName = name;
            ContentMargins = new SkinPaddingEdges();
        }
        internal string ElementName { get; private set; }
        public SkinPaddingEdges ContentMargins { get; private set; }
    }

    public class SkinElementInfo : ObjectInfoArgs {
        internal SkinElementInfo(SkinElement element, Rectangle bounds) {
            Element = element;
            Bounds = bounds;
        }
        public SkinElement Element { get; private set; }
    }

    /// <summary>Paints a skin element: its bounds are filled with the control background colour.</summary>
    public class SkinElementPainter : ObjectPainter {
        static readonly SkinElementPainter defaultPainter = new SkinElementPainter();

        public static SkinElementPainter Default { get { return defaultPainter; } }

        public override void DrawObject(ObjectInfoArgs e) {
            if(e.Graphics == null) return;
            using(var brush = new SolidBrush(SystemColors.Control))
                e.Graphics.FillRectangle(brush, e.Bounds);
        }
    }
}

namespace DevExpress.Skins.Info {
    /// <summary>
    /// Describes a skin kept as resources of an assembly: its name, the resource name prefix and
    /// the assembly. Registering it records it; no skin data is read.
    /// </summary>
    public class SkinBlobXmlCreator {
        public SkinBlobXmlCreator(string skinName, string skinResourcePath, Assembly skinAssembly) {
            SkinName = skinName;
            SkinResourcePath = skinResourcePath;
            SkinAssembly = skinAssembly;
        }
        internal string SkinName { get; private set; }
        internal string SkinResourcePath { get; private set; }
        internal Assembly SkinAssembly { get; private set; }
    }
}
