// Stand-in for DevExpress.XtraEditors label appearances, written from this program's calls only; not the vendor's code.
using System;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// The appearance of a label that also shows an image; GetImageOptionsImage resolves the image
    /// to draw for a state.
    /// </summary>
    public class LabelControlAppearanceObject : AppearanceObject {
        /// <summary>The image options the label takes its image from; none by default.</summary>
        protected virtual ImageOptions GetImageOptions() {
            return null;
        }
        /// <summary>The skin the image is drawn with.</summary>
        protected virtual ISkinProvider GetImageOptionsSkin() {
            return DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel;
        }
        /// <summary>
        /// The image for the state: a given image, else the one the image options hold (an SVG
        /// image drawn with the skin).
        /// </summary>
        protected virtual Image GetImageOptionsImage(ObjectState state, Image image, object images, int index) {
            if(image != null)
                return image;
            ImageOptions options = GetImageOptions();
            return options == null ? null : options.GetSvgOrImageUriImage(GetImageOptionsSkin(), state, images, index);
        }
        internal Image GetImage(ObjectState state) {
            return GetImageOptionsImage(state, null, null, -1);
        }
    }
}
