// Stand-in for DevExpress.Utils.Svg, written from this program's calls only; not the vendor's code.
namespace DevExpress.Utils.Svg {
    public class SvgImage {
    }
}
