// Stand-in for the Modbus master library, which no registry here serves: only what MxProtocolCommon calls.
using System;
using System.Threading;
using System.Threading.Tasks;
using Modbus.Device;

namespace Modbus.Extensions.Enron
{
    public static class EnronExtensions
    {
        /// <summary>
        /// Writes a file that the caller has already encrypted, as a plain file write does.
        /// </summary>
        public static Task WriteCryptedFileAsync(this ModbusMaster master, byte slaveAddress, ushort fileNumber, byte[] data, CancellationToken token, Action<int> progressReporter)
        {
            return master.WriteFileRecordAsync(slaveAddress, fileNumber, data, token, progressReporter);
        }
    }
}
