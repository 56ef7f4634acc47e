// Stand-in for the Modbus master library, which no registry here serves: only what MxProtocolCommon calls.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Modbus.Device
{
    /// <summary>
    /// The response timeouts of the link to the device, in milliseconds.
    /// </summary>
    public class ModbusTransport
    {
        public int ReadTimeout { get; set; }

        public int WriteTimeout { get; set; }
    }

    public interface IModbusMaster
    {
        ModbusTransport Transport { get; }

        Task<ushort[]> ReadHoldingRegistersAsync(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        Task WriteMultipleRegistersAsync(byte slaveAddress, ushort startAddress, ushort[] data);

        /// <summary>
        /// Returns the whole file.
        /// </summary>
        Task<byte[]> ReadFileRecordAsync(byte slaveAddress, ushort fileNumber, CancellationToken token);

        /// <summary>
        /// Writes the file in parts and reports the percent done after each part.
        /// </summary>
        Task WriteFileRecordAsync(byte slaveAddress, ushort fileNumber, byte[] data, CancellationToken token, Action<int> progressReporter);
    }
}
