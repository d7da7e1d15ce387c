// Stand-in for DevExpress.Diagram.Core measure units, written from this program's calls only; not the vendor's code.
namespace DevExpress.Diagram.Core {
    /// <summary>The unit in which a diagram measures and snaps; a program derives its own units from it.</summary>
    public class MeasureUnit {
    }
}
