/*
 * Checks that Localizer.GetString gives each StringId member a non-empty resource text, and pins
 * one English text.
 */
using System;
using SvgIconBuilder.Localization;
using Xunit;

namespace SvgIconBuilder.Tests {
    public class LocalizationTests {
        [Fact]
        public void GetStringReturnsTheResxTextOfEveryStringId() {
            var resources = SvgIconBuilder.Resources.Localization.Localization.ResourceManager;
            foreach(StringId id in Enum.GetValues(typeof(StringId))) {
                // The key joins the prefix and the member name, so ConfirmationDialogText is read
                // as StringId.ConfirmationDialogText.
                string text = resources.GetString("StringId." + id);
                Assert.False(string.IsNullOrEmpty(text), id.ToString());
                Assert.Equal(text, Localizer.GetString(id));
            }
            Assert.Equal("Do you want to save changes to {0}?", Localizer.GetString(StringId.ConfirmationDialogText));
        }
    }
}
