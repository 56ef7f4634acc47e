using Modbus.Device;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// additionalParamsLocalization maps the names of additional parameters to display names. When
    /// it is null, the names stay unchanged.
    /// </summary>
    public interface IMxDeviceInfoService : IMxService
    {
        /// <summary>
        /// Считывает информацию об устройстве
        /// </summary>
        /// <param name="master">Устройство</param>
        /// <param name="password">Пароль</param>
        /// <returns>Информация об устройстве</returns>
        Task<IDeviceInfo> ReadInformation(IModbusMaster master, string password = null, IDictionary<string, string> additionalParamsLocalization = null);
    }
}
