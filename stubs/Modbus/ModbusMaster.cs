// Stand-in for the Modbus master library, which no registry here serves: only what MxProtocolCommon calls.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Modbus.Device
{
    /// <summary>
    /// Talks to a <see cref="ModbusSlave"/> in memory. A request the device can't answer faults the
    /// task with <see cref="SlaveException"/>.
    /// </summary>
    public class ModbusMaster : IModbusMaster
    {
        /// <summary>
        /// The most bytes that one write-file-record request carries.
        /// </summary>
        private const int MaxRecordBytes = 244;

        private readonly ModbusSlave _slave;

        public ModbusMaster(ModbusSlave slave)
        {
            _slave = slave;
        }

        public ModbusTransport Transport { get; } = new ModbusTransport();

        public Task<ushort[]> ReadHoldingRegistersAsync(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            if (startAddress + numberOfPoints > _slave.HoldingRegisters.Length)
                return Task.FromException<ushort[]>(new SlaveException($"Illegal data address {startAddress}"));

            return Task.FromResult(_slave.HoldingRegisters.Skip(startAddress).Take(numberOfPoints).ToArray());
        }

        public Task WriteMultipleRegistersAsync(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            if (startAddress + data.Length > _slave.HoldingRegisters.Length)
                return Task.FromException(new SlaveException($"Illegal data address {startAddress}"));

            data.CopyTo(_slave.HoldingRegisters, startAddress);
            return Task.CompletedTask;
        }

        public Task<byte[]> ReadFileRecordAsync(byte slaveAddress, ushort fileNumber, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return Task.FromCanceled<byte[]>(token);

            if (!_slave.Files.TryGetValue(fileNumber, out var file))
                return Task.FromException<byte[]>(new SlaveException($"Illegal file number 0x{fileNumber:X4}"));

            return Task.FromResult(file.ToArray());
        }

        public Task WriteFileRecordAsync(byte slaveAddress, ushort fileNumber, byte[] data, CancellationToken token, Action<int> progressReporter)
        {
            // The device takes the file once every part has come.
            for (var offset = 0; offset < data.Length; offset += MaxRecordBytes)
            {
                if (token.IsCancellationRequested)
                    return Task.FromCanceled(token);

                progressReporter?.Invoke(Math.Min(offset + MaxRecordBytes, data.Length) * 100 / data.Length);
            }

            _slave.Files[fileNumber] = data.ToArray();
            return Task.CompletedTask;
        }
    }
}
