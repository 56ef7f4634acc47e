/*
 * Checks how SupportedLanguages picks the device's main locale from its list of locales, and the
 * code page each locale uses.
 */
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class SupportedLanguagesTests
    {
        [Fact]
        public void MainLocalePrefersTheDevicesOwnLanguage()
        {
            // With no list, 0x81 is used.
            Assert.Equal(0x81, SupportedLanguages.GetMainDevLocale(null));
            Assert.Equal(0x83, SupportedLanguages.GetMainDevLocale(new[] { 0x83 }));
            // In each of these lists the last entry is the one chosen.
            Assert.Equal(0x84, SupportedLanguages.GetMainDevLocale(new[] { 0x81, 0x84 }));
            Assert.Equal(0x82, SupportedLanguages.GetMainDevLocale(new[] { 0x81, 0x83, 0x82 }));
        }

        [Fact]
        public void TableCodeFollowsTheLocale()
        {
            // 0x81 maps to code page 850. 0x84 and 0x85 both map to 1251.
            Assert.Equal(850, SupportedLanguages.GetTableCodeByLocale(0x81));
            Assert.Equal(1251, SupportedLanguages.GetTableCodeByLocale(0x84));
            Assert.Equal(1251, SupportedLanguages.GetTableCodeByLocale(0x85));
        }
    }
}
