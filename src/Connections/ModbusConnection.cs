/*
 * Binds Modbus reads and writes to one slave address, turning holding-register arrays into bytes
 * and passing them through an IModbusValueConverter where one is given. File records are encrypted
 * on write and decrypted on read through ICrypter when a password is supplied; with a null
 * password the bytes pass through unchanged. Each public method takes the IModbusMaster per call,
 * so one instance can serve several masters talking to the same slave.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Modbus.Device;
using Jalmenex.MxProtocolCommon.Cryptography;
using Jalmenex.MxProtocolCommon.DataConverters;
using Modbus.Extensions.Enron;

namespace Jalmenex.MxProtocolCommon.Connections
{
    public class ModbusConnection : IModbusConnection
    {
        private readonly byte _slaveAddress;
        /// <summary>
        /// May be null; it is needed only once a password is passed to a file read or write,
        /// otherwise Encrypt and Decrypt throw InvalidOperationException.
        /// </summary>
        private readonly ICrypter _crypter;

        public ModbusConnection(byte slaveAddress, ICrypter crypter)
        {
            _slaveAddress = slaveAddress;
            _crypter = crypter;
        }

        public Task<Byte[]> ReadFile(IModbusMaster master, ushort register, string password = null,
            CancellationToken token = default(CancellationToken))
        {
            // The continuation reads t.Result, so a faulted file read rethrows there and the
            // returned task faults too; ExecuteSynchronously lets decryption run on the thread
            // that completed the read where possible.
            return master
                .ReadFileRecordAsync(_slaveAddress, register, token)
                .ContinueWith(t => Decrypt(t.Result, password), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// dataLength counts 16-bit registers, not bytes; the register words are flattened into a
        /// byte array by FromModbusUshorts.
        /// </summary>
        public Task<Byte[]> ReadParameter(IModbusMaster master, ushort register, ushort dataLength,
            CancellationToken token = default(CancellationToken))
        {
            return master
                .ReadHoldingRegistersAsync(_slaveAddress, register, dataLength)
                .ContinueWith(t => t.Result.FromModbusUshorts(), TaskContinuationOptions.ExecuteSynchronously);
        }

        public Task<T> ReadParameter<T>(IModbusMaster master, ushort register, ushort dataLength,
            IModbusValueConverter<T> converter, CancellationToken token = default(CancellationToken))
        {
            return master
                .ReadHoldingRegistersAsync(_slaveAddress, register, dataLength)
                .ContinueWith(t => converter.Convert(t.Result.FromModbusUshorts()),
                    TaskContinuationOptions.ExecuteSynchronously);
        }

        public Task WriteFile(
            byte[] file,
            IModbusMaster master,
            ushort register,
            string password = null,
            CancellationToken token = default(CancellationToken),
            Action<int> progressReporter = null)
        {
            var encryptedData = Encrypt(file, password);

            if (password == null)
                return master.WriteFileRecordAsync(_slaveAddress, register, encryptedData, token, progressReporter);

            // WriteCryptedFileAsync exists only on the concrete ModbusMaster, so when a password
            // is given the master must be a ModbusMaster or the cast throws InvalidCastException.
            return ((ModbusMaster) master).WriteCryptedFileAsync(_slaveAddress, register, encryptedData, token, progressReporter);
        }

        public Task WriteParameter(byte[] data, IModbusMaster master, ushort register,
            CancellationToken token = default(CancellationToken))
        {
            return master.WriteMultipleRegistersAsync(_slaveAddress, register, data.ToModbusUshorts());
        }

        public Task WriteParameter<T>(T data, IModbusMaster master, ushort register,
            IModbusValueConverter<T> converter, CancellationToken token = default(CancellationToken))
        {
            // The converter produces the value's bytes, which are packed into register words
            // before the multi-register write.
            var registers = converter.ConvertBack(data).ToModbusUshorts();

            return master.WriteMultipleRegistersAsync(_slaveAddress, register, registers);
        }

        private byte[] Decrypt(byte[] encryptedData, string password)
        {
            if (password == null)
                return encryptedData;

            if (_crypter == null)
                throw new InvalidOperationException(nameof(_crypter));

            return _crypter.Decrypt(encryptedData, password, System.Security.Cryptography.PaddingMode.None);
        }

        private byte[] Encrypt(byte[] plainData, string password)
        {
            if (password == null)
                return plainData;

            if (_crypter == null)
                throw new InvalidOperationException(nameof(_crypter));

            return _crypter.Encrypt(plainData, password, System.Security.Cryptography.PaddingMode.None);
        }
    }
}
