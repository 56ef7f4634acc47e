/*
 * Declares asynchronous Modbus register reads and writes through an IModbusMaster, either as raw
 * bytes or as typed values mapped by an IModbusValueConverter. It also declares whole-file
 * transfers that take an optional password. Each call accepts a cancellation token, and file
 * writes can report int progress. ReadFile takes no length argument, unlike ReadParameter.
 */
using Modbus.Device;
using Jalmenex.MxProtocolCommon.DataConverters;
using System.Threading;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon.Connections
{
    public interface IModbusConnection
    {
        Task WriteParameter(byte[] data, IModbusMaster master, ushort register, CancellationToken token = default(CancellationToken));

        Task WriteParameter<T>(T data, IModbusMaster master, ushort register, IModbusValueConverter<T> converter, CancellationToken token = default(CancellationToken));

        Task<byte[]> ReadParameter(IModbusMaster master, ushort register, ushort dataLength, CancellationToken token = default(CancellationToken));

        Task<T> ReadParameter<T>(IModbusMaster master, ushort register, ushort dataLength, IModbusValueConverter<T> converter, CancellationToken token = default(CancellationToken));

        Task WriteFile(byte[] file, IModbusMaster master, ushort register, string password = null, CancellationToken token = default(CancellationToken), System.Action<int> progressReporter = null);

        Task<byte[]> ReadFile(IModbusMaster master, ushort register, string password = null, CancellationToken token = default(CancellationToken));
    }
}
