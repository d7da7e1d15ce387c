// Stand-in for DevExpress.Data.Utils process helpers, written from this program's calls only; not the vendor's code.
using System.Diagnostics;

namespace DevExpress.Data.Utils {
    public static class SafeProcess {
        /// <summary>Opens the file or folder with the program the system associates with it.</summary>
        public static Process Start(string fileName) {
            return Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }
    }
}
