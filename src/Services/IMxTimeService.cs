/*
 * Reads and sets a device's clock through a Modbus master. IMxTime carries the date and time
 * together with a TimeZoneInfo.
 */
using Modbus.Device;
using System;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon.Services
{
    public interface IMxTime
    {
        DateTime DateTime { get; }
        TimeZoneInfo TimeZoneOffset { get;  }
    }
    public interface IMxTimeService : IMxService
    {
        Task SetTime(IModbusMaster master, IMxTime time);

        /// <summary>
        /// Считать время и дату из устройства
        /// </summary>
        Task<IMxTime> GetTime(IModbusMaster master);
    }
}
