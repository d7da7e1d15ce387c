/*
 * Leaves MeasureUnit behaving as in the base view options but hides it from property browsing. The
 * behaviour options set it from the snap mode.
 */
using DevExpress.Diagram.Core;
using DevExpress.XtraDiagram.Options;
using System.ComponentModel;

namespace SvgIconBuilder.Components {
	public class SvgIconSurfaceOptionsView : DiagramOptionsView {
        public SvgIconSurfaceOptionsView(SvgIconSurface surface) : base(surface) { }

        [Browsable(false)]
		public override MeasureUnit MeasureUnit {
			get { return base.MeasureUnit; }
            set { base.MeasureUnit = value; }
        }
    }
}
