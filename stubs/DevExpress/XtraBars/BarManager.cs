// Stand-in for DevExpress.XtraBars, written from this program's calls only; not the vendor's code.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars {
    /// <summary>Manages the bars and menus of a form.</summary>
    public class BarManager : Component {
        public Control Form { get; set; }
    }

    public class DockingProperties {
        public DockingViewStyle ViewStyle { get; set; }
    }

    /// <summary>Look settings shared by the bar and docking components of a form.</summary>
    public class BarAndDockingController : Component, ISupportInitialize {
        public BarAndDockingController() {
            PropertiesDocking = new DockingProperties();
        }
        public DockingProperties PropertiesDocking { get; private set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Holds the controller that bar and docking components use by default.</summary>
    public class DefaultBarAndDockingController : Component {
        public DefaultBarAndDockingController(IContainer container) {
            Controller = new BarAndDockingController();
            if(container != null)
                container.Add(this);
        }
        public BarAndDockingController Controller { get; private set; }
    }
}
