// Stand-in for DevExpress.Internal, written from this program's calls only; not the vendor's code.
using System;
using System.Diagnostics;

namespace DevExpress.Internal {
    /// <summary>Runs a process start that the program asked for, after writing it to the trace.</summary>
    public static class ProcessStartTrace {
        public static void Trusted(Action start, string target) {
            Trace.WriteLine("Process start: " + target);
            start();
        }
    }
}
