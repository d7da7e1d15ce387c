// Stand-in for the DevExpress ribbon galleries, written from this program's calls only; not the vendor's code.
namespace DevExpress.XtraBars.Ribbon {
    public class GalleryItem {
    }
}
