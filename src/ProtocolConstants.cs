using System;

namespace Jalmenex.MxProtocolCommon
{
    /// <summary>
    /// Константы протокола.
    /// </summary>
    public static class ProtocolConstants
    {
        /// <summary>
        /// Имя прибора.
        /// </summary>
        public const int DeviceNameRegistry = 0xF000;

        /// <summary>
        /// Версия прошивки устройства.
        /// </summary>
        public const int DeviceFirmwareVerRegistry = 0xF010;

        /// <summary>
        /// Заводской номер прибора и дата выпуска.
        /// </summary>
        public const int DeviceFactoryNumberRegistry = 0xF084;

        /// <summary>
        /// Версия протокола.
        /// </summary>
        public const int DeviceProtocolVerRegistry = 0xF030;
        /// <summary>
        /// Файл текущей конфигурации (Current PRG).
        /// </summary>
        public const ushort CurrentPrgAddress = 0xFFF0;
        /// <summary>
        /// Файл конфигурации по умолчанию.
        /// </summary>
        public const ushort DefaultPrgAddress = 0xFFE0;
        /// <summary>
        /// Информационный файл (Archive Index file).
        /// </summary>
        public const ushort ArchiveIndexFileAddress = 0x4000;
        /// <summary>
        /// Начальное значение индексов архива.
        /// </summary>
        public const int ArchiveStartAddress = 0x1000;
        /// <summary>
        /// Файл прошивки (Firmware file).
        /// </summary>
        public const ushort FirmwareFileAddress = 0x0090;
        /// <summary>
        /// Файл пароля (Password file).
        /// </summary>
        public const ushort PasswordFileAddress = 0x0010;
        /// <summary>
        /// Файл состояния (Status file).
        /// </summary>
        public const ushort StatusFileAddress = 0x0001;
        /// <summary>
        /// Отчёт начальное время протокола.
        /// </summary>
        public static DateTime ProtocolStartTime => new DateTime(2000, 1, 1);
    }
}
