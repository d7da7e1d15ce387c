// Stand-in for DevExpress.Utils.Base, written from this program's calls only; not the vendor's code.
using System;

namespace DevExpress.Utils.Base {
    /// <summary>An object that reports its disposal.</summary>
    public interface IBaseObject {
        event EventHandler Disposed;
    }
}
