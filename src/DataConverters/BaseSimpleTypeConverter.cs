/*
 * Shared base for fixed-width converters that keep values as little-endian byte arrays of
 * _dataLength bytes. Subclasses implement Convert and ConvertBack with the unsigned and signed
 * helpers here; Update by default just calls Convert and ignores the old value.
 */
using System;
using System.Linq;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public abstract class BaseSimpleTypeConverter<T> : IModbusValueConverter<T>
    {
        /// <summary>
        /// Width of the value in bytes; it limits what ConvertBack returns and which bytes
        /// ConvertSigned reads.
        /// </summary>
        protected Int32 _dataLength;

        /// <summary>
        /// Метод конвертирует данные в тип, с которым работает конвертер
        /// </summary>
        /// <param name="rawValue">данные, полученные от контроллера</param>
        /// <returns>Результат конвертации</returns>
        public abstract T Convert(byte[] rawValue);


        /// <summary>
        /// Конвертирует данные из типа конвертера в массив байтов
        /// </summary>
        /// <param name="value">данные для конвертации</param>
        /// <returns>Массив преобразованных в байты данных</returns>
        public abstract byte[] ConvertBack(T value);

        protected BaseSimpleTypeConverter(Int32 dataLength)
        {
            _dataLength = dataLength;
        }

        public virtual T Update(byte[] rawValue, T oldValue)
        {
            return Convert(rawValue);
        }
        protected UInt64 ConvertUnsigned(Byte[] rawValue)
        {
            Int32 shiftCount = 0;
            UInt64 result = 0;

            // Byte 0 is least significant: [0x10, 0x02] gives 0x0210 = 528. Every byte of rawValue
            // is used, not only the first _dataLength.
            foreach (Byte b in rawValue)
            {
                UInt64 temp = b;
                result |= temp << shiftCount;
                shiftCount += 8;
            }

            return result;
        }
        protected Byte[] ConvertBackUnsigned(UInt64 value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            // On a little-endian machine the first bytes are the low ones, so only the low
            // _dataLength bytes are kept: 528 with length 2 gives [0x10, 0x02].
            return temp.Take(_dataLength).ToArray();
        }

        protected Int64 ConvertSigned(Byte[] rawValue)
        {
            // The sign is bit 7 of byte _dataLength - 1, so rawValue must hold at least
            // _dataLength bytes.
            Boolean isNegative = (rawValue.Take(_dataLength).Last() & 0x80) == 0x80;

            var result = new Byte[8];

            // Negative values get 0xFF in every byte above _dataLength, so [0xFE, 0xFF] with
            // length 2 becomes -2.
            if (isNegative)
            {
                for (Int32 i = 7; i >= _dataLength; i--)
                    result[i] = 0xFF;
            }

            for (var i = 0; i < _dataLength; i++)
                result[i] = rawValue[i];

            return BitConverter.ToInt64(result, 0);
        }

        protected Byte[] ConvertBackSigned(Int64 value)
        {
            Byte[] temp = BitConverter.GetBytes(value);
            return temp.Take(_dataLength).ToArray();
        }
    }
}
