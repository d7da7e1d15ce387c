// Stand-in for DevExpress.XtraBars.Docking2010, written from this program's calls only; not the vendor's code.
namespace DevExpress.XtraBars.Docking2010 {
    public enum ButtonStyle {
        CheckButton = 1
    }
}

namespace DevExpress.XtraBars.Docking2010.Views {
    public enum DockingViewStyle {
        Light = 1
    }
}
