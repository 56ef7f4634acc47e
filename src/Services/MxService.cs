/*
 * Base for the protocol services, giving each of them the shared connection through which they
 * read and write device files.
 */
using Jalmenex.MxProtocolCommon.Connections;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Сервис для предоставления доступа к данным устройств МХ.
    /// </summary>
    /// <seealso cref="IMxService" />
    public abstract class MxService : IMxService
    {
        /// <summary>
        /// Объект, предоставляющий доступ к порту обмена данных мастер устройства.
        /// </summary>
        protected IModbusConnection _connection;

        /// <summary>
        /// Stored without a null check; derived services use it on every call.
        /// </summary>
        public MxService(IModbusConnection connection)
        {
            _connection = connection;
        }
    }
}
