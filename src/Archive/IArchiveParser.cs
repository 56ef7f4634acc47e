/*
 * Reads archive records as field arrays and reports when the data ends.
 */
using System.IO;

namespace Jalmenex.MxProtocolCommon.Archive
{
    public interface IArchiveParser
    {
        object[] ReadFields(Stream stream);

        bool IsEndOfData(Stream stream);
    }
}
