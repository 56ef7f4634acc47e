/*
 * Uploads a firmware image to the device's firmware file through the shared connection, after
 * lengthening the transport timeouts for the long write. The password, cancellation token and
 * progress callback are passed straight on to the connection's WriteFile.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Modbus.Device;
using Jalmenex.MxProtocolCommon.Connections;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Сервис прошивки для четвертой версии протокола.
    /// </summary>
    public sealed class FirmwareServiceVersion4 : MxService, IMxFirmwareService
    {
        /// <summary>
        /// Время ожидания ответа от устройства при записи файла прошивки.
        /// </summary>
        private const int FileTimeout = 20000;

        /// <summary>
        /// Создает экземпляр сервиса прошивки МХ устройства.
        /// </summary>
        /// <param name="connection">Соединение с устройством.</param>
        public FirmwareServiceVersion4(IModbusConnection connection) : base(connection) { }

        /// <summary>
        /// Выполняет перепрошивку целевого устройства.
        /// </summary>
        /// <param name="master">Мастер устройств.</param>
        /// <param name="firmwareFile">Массив байтов, содержащий прошивку.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="token">Токен отмены.</param>
        /// <param name="progressReporter">Фоновое уведомление о ходе записи прошивки.</param>
        /// <returns>Возвращает задачу записи файла прошивки.</returns>
        public Task WriteFirmware(IModbusMaster master, byte[] firmwareFile, string password = null, CancellationToken token = new CancellationToken(), Action<int> progressReporter = null)
        {
            // The 20-second timeouts are set on the master's transport and stay in force after
            // this call for every later request on that master.
            master.Transport.WriteTimeout = FileTimeout;
            master.Transport.ReadTimeout = FileTimeout;
            return _connection.WriteFile(firmwareFile, master, ProtocolConstants.FirmwareFileAddress, password, token, progressReporter);
        }
    }
}
