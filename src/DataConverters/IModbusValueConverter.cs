using System;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    /// <summary>
    /// The common base of every converter, whatever its value type.
    /// </summary>
    public interface IModbusValueConverter
    {
    }

    /// <summary>
    /// Converts between raw register bytes and T in both directions.
    /// </summary>
    public interface IModbusValueConverter<T> : IModbusValueConverter
    {
        T Convert(byte[] rawValue);

        /// <summary>
        /// Преобразование в байты
        /// </summary>
        byte[] ConvertBack(T value);

        /// <summary>
        /// То же, что и Convert, но в качестве параметра принимает старое значение, что бы изменить его наоснове нового
        /// </summary>
        T Update(byte[] rawValue, T oldValue);
    }
}
