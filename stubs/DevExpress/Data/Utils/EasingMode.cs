// Stand-in for DevExpress.Data.Utils, written from this program's calls only; not the vendor's code.
namespace DevExpress.Data.Utils {
    public enum EasingMode {
        EaseOut = 1
    }
}
