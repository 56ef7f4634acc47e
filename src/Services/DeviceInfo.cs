/*
 * Holds the two tables parsed from the device status file, main parameters as text and additional
 * ones as raw bytes.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Класс, объединяющий таблицу значений из статусного файла.
    /// </summary>
    internal class DeviceInfo : IDeviceInfo
    {
        /// <summary>
        /// Null for either table throws ArgumentNullException, while empty sequences are accepted;
        /// the sequences are stored by reference as given.
        /// </summary>
        public DeviceInfo(IEnumerable<IDeviceParameterInfo<string>> mainParameters, IEnumerable<IDeviceParameterInfo<IEnumerable<byte>>> additionalParameters)
        {
            this.MainParameters = mainParameters ?? throw new ArgumentNullException(nameof(mainParameters));
            this.AdditionalParameters = additionalParameters ?? throw new ArgumentNullException(nameof(additionalParameters));
        }

        /// <summary>
        /// Таблица основных параметров.
        /// </summary>
        public IEnumerable<IDeviceParameterInfo<string>> MainParameters { get; }

        /// <summary>
        /// Таблица дополнительных параметров.
        /// </summary>
        public IEnumerable<IDeviceParameterInfo<IEnumerable<byte>>> AdditionalParameters { get; }
    }
}
