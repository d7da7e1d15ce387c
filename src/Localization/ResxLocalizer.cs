/*
 * Reads the StringId texts from this assembly's embedded Localization resource set, wrapping a new
 * Localizer that carries the built-in English table.
 */
using DevExpress.Utils.Localization;
using System.Resources;

namespace SvgIconBuilder.Localization {
    public class ResxLocalizer : XtraResXLocalizer<StringId> {
        public ResxLocalizer() : base(new Localizer()) { }
        protected override ResourceManager CreateResourceManagerCore() {
            return new ResourceManager("SvgIconBuilder.Resources.Localization.Localization", typeof(ResxLocalizer).Assembly);
        }
    }
}
