using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using SvgIconBuilder.Components;
using SvgIconBuilder.Frames;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class MainFormTests {
        internal static IEnumerable<Control> All(Control root) {
            foreach(Control child in root.Controls) {
                yield return child;
                foreach(var descendant in All(child))
                    yield return descendant;
            }
        }

        [Fact]
        public void TheMainWindowOpensWithItsThreePagesAndTheBuilder() {
            using(var form = new MainForm()) {
                form.Show();
                Application.DoEvents();
                var frame = All(form).OfType<NavigationFrame>().Single();
                Assert.Equal(3, frame.Pages.Cast<NavigationPageBase>().Count());
                var builder = All(form).OfType<SvgIconBuilderFrame>().Single();
                Assert.NotNull(builder.SvgIconSurface);
                Assert.Equal(2, All(builder).OfType<SvgIconGalleryControl>().Count());
                Assert.Single(All(form).OfType<SvgIconPreviewFrame>());
                Assert.Single(All(form).OfType<SettingsFrame>());
            }
        }
    }
}
