// Stand-in for DevExpress.XtraSplashScreen, written from this program's calls only; not the vendor's code.
namespace DevExpress.XtraSplashScreen {
    /// <summary>Shows splash and wait forms; Default is the manager of the one being shown, null when none is.</summary>
    public class SplashScreenManager {
        public static SplashScreenManager Default { get; private set; }
    }
}
