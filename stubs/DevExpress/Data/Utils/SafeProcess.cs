// Stand-in for DevExpress.Data.Utils process helpers, written from this program's calls only; not the vendor's code.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace DevExpress.Data.Utils {
    public static class SafeProcess {
        /// <summary>
        /// Opens the file or folder with the program the system associates with it: the shell on
        /// Windows, "open" on macOS, "xdg-open" on other systems. Returns null, without throwing,
        /// when there is no such program or it cannot start.
        /// </summary>
        public static Process Start(string fileName) {
            try {
                if(Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX)
                    return Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                string opener = Directory.Exists("/System/Library/CoreServices") ? "open" : "xdg-open";
                return Process.Start(new ProcessStartInfo(opener, "\"" + fileName.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
            }
            catch(Win32Exception e) {
                Trace.WriteLine("Cannot open " + fileName + ": " + e.Message);
            }
            catch(FileNotFoundException e) {
                Trace.WriteLine("Cannot open " + fileName + ": " + e.Message);
            }
            catch(InvalidOperationException e) {
                Trace.WriteLine("Cannot open " + fileName + ": " + e.Message);
            }
            return null;
        }
    }
}
