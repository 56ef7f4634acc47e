/*
 * Immutable name, value and quality triple for one status-file row; the class constraint on T lets
 * the constructor reject a null value as well as a null name or quality.
 */
using System;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Класс, описывающий объект параметра устройства.
    /// </summary>
    /// <typeparam name="T">Тип данных параметра.</typeparam>
    internal class DeviceParameterInfo<T> : IDeviceParameterInfo<T> where T : class
    {
        /// <summary>
        /// Only null throws ArgumentNullException; empty strings and empty byte sequences are
        /// accepted as they are.
        /// </summary>
        public DeviceParameterInfo(string name, T value, string quality)
        {
            this.Name = name ?? throw new ArgumentNullException(nameof(name));
            this.Value = value ?? throw new ArgumentNullException(nameof(value));
            this.Quality = quality ?? throw new ArgumentNullException(nameof(quality));
        }

        /// <summary>
        /// Имя параметра.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Значение параметра.
        /// </summary>
        public T Value { get; }

        /// <summary>
        /// Качество параметра.
        /// </summary>
        public string Quality { get; }
    }
}
