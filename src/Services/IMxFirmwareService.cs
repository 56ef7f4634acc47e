/*
 * Writes a firmware image to a device through a Modbus master, with an optional password,
 * cancellation and int progress reports.
 */
using Modbus.Device;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon.Services
{
    public interface IMxFirmwareService : IMxService
    {
        Task WriteFirmware(IModbusMaster master, byte[] firmwareFile, string password = null, CancellationToken token = default(CancellationToken), Action<int> progressReporter = null);
    }
}
