using System;
using System.Linq;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    /// <summary>
    /// Lengths 2 and 3 hold the upper bytes of an IEEE single, with the missing low bytes read as
    /// zero; 4 is a full single and 8 a double.
    /// </summary>
    public class FloatConverter : IModbusValueConverter<Double>
    {
        private readonly Int32 _dataLength;

        public FloatConverter(int dataLength)
        {
            _dataLength = dataLength;
        }

        /// <summary>
        /// Метод конвертирует данные в тип Double
        /// </summary>
        /// <param name="rawValue">данные, полученные от контроллера</param>
        /// <returns>Результат конвертации</returns>
        public Double Convert(Byte[] rawValue)
        {
            switch (_dataLength)
            {
                case 2:
                    return BitConverter.ToSingle(new Byte[] { 0, 0, rawValue[0], rawValue[1] }, 0);

                case 3:
                    return BitConverter.ToSingle(new Byte[] { 0, rawValue[0], rawValue[1], rawValue[2] }, 0);

                case 4:
                    return BitConverter.ToSingle(rawValue, 0);

                case 8:
                    return BitConverter.ToDouble(rawValue, 0);

                default:
                    // Any other length is rejected here.
                    throw new ArgumentOutOfRangeException(ProtocolValueTypes.Float.ToString());
            }

        }

        /// <summary>
        /// Конвертирует данные из типа конвертера в массив байтов
        /// </summary>
        /// <param name="value">данные для конвертации</param>
        /// <returns>Массив преобразованных в байты данных</returns>
        public Byte[] ConvertBack(Double value)
        {
            // Lengths below 5 send the single, while 8 sends the double. The Skip keeps the high
            // bytes, matching Convert: length 2 keeps bytes 2 and 3.
            if (_dataLength < 5)
                return BitConverter.GetBytes((Single)value).Skip(4 - _dataLength).ToArray();

            return BitConverter.GetBytes(value);
        }

        public Double Update(Byte[] rawValue, Double oldValue)
        {
            return Convert(rawValue);
        }
    }
}
