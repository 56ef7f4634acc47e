using System.Runtime.CompilerServices;
using System.Text;

namespace Jalmenex.MxProtocolCommon
{
    /// <summary>
    /// Makes code pages 1251 and 850 available, as on .NET Framework, as soon as the library loads.
    /// </summary>
    internal static class CodePages
    {
        [ModuleInitializer]
        internal static void Register()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
