/*
 * Opens the main window, then shows and disposes an IconPackExportForm. It then checks that the
 * builder surface's icon service can still add an icon and reset the surface to empty.
 */
using System.Linq;
using System.Windows.Forms;
using SvgIconBuilder.Frames;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class ServicesTests {
        [Fact]
        public void TheMainWindowKeepsItsIconServiceAfterAnExportFormCloses() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var surface = MainFormTests.All(form).OfType<SvgIconBuilderFrame>().Single().SvgIconSurface;
                // The export form is shown and disposed before the surface is touched, so the
                // later calls run after its teardown.
                using(var export = new IconPackExportForm(SvgIconKind.Icon)) {
                    export.Show();
                    Application.DoEvents();
                }
                surface.IconService.AddIcon(SvgTestData.Parse(SvgTestData.Icon), true);
                Assert.NotEmpty(surface.Items);
                Assert.True(surface.IconService.Reset(false));
                Assert.Empty(surface.Items);
            }
        }
    }
}
