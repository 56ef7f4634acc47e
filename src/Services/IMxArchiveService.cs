/*
 * Reads a device's archive through a Modbus master, with an optional password, and returns the
 * records as IArchiveEntry items.
 */
using Modbus.Device;
using Jalmenex.MxProtocolCommon.Archive;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon.Services
{
    public interface IMxArchiveService : IMxService
    {
        /// <summary>
        /// Возвращает записи архива.
        /// </summary>
        /// <param name="master">Устройство</param>
        /// <param name="password">Пароль</param>
        Task<IEnumerable<IArchiveEntry>> ReadArchive(IModbusMaster master, string password = null);
    }
}
