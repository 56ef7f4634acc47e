/*
 * Decodes a float field that may hold an error code instead, returning either the number with an
 * empty message or NaN with a message. Error detection looks at the top byte; numbers are decoded
 * and encoded by an inner FloatConverter of the same width.
 */
using System;
using System.Collections.Generic;
using Jalmenex.MxProtocolCommon.Properties;
using Jalmenex.MxProtocolCommon.ValueTypes;


namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class FloatWithErrorCodeConverter : BaseSimpleTypeConverter<FloatingPointWithError>
    {
        /// <summary>
        /// May be null; codes missing from it fall back to the formatted ErrorCodeResources.Err
        /// message.
        /// </summary>
        private readonly IDictionary<int, string> _additionalErrorCodeToMessage;
        private readonly FloatConverter _floatConverter;

        public FloatWithErrorCodeConverter(int dataLength, IDictionary<int, string> additionalErrorCodeToMessage) :
            base(dataLength)
        {
            _additionalErrorCodeToMessage = additionalErrorCodeToMessage;
            _floatConverter = new FloatConverter(dataLength);
        }

        protected virtual Boolean IsErrorCode(Byte[] rawValue, out Int32 code)
        {
            //старший полубайт старшего байта должен быть равен 0xF
            if ((rawValue[_dataLength - 1] & 0xF0) == 0xF0)
            {
                // The whole top byte becomes the code, so codes run from 240 to 255: a top byte of
                // 0xFC gives 252.
                code = rawValue[_dataLength - 1];
                return true;
            }

            code = -1;
            return false;
        }

        public override FloatingPointWithError Convert(byte[] rawValue)
        {
            Int32 errorCode;
            if (IsErrorCode(rawValue, out errorCode))
            {
                // A null dictionary makes this check false through ?? false, so the default
                // formatted message is used.
                if (_additionalErrorCodeToMessage?.ContainsKey(errorCode) ?? false)
                    return new FloatingPointWithError(Double.NaN, _additionalErrorCodeToMessage[errorCode]);

                else return new FloatingPointWithError(Double.NaN,
                        String.Format(ErrorCodeResources.Err, errorCode));
            }

            return new FloatingPointWithError(_floatConverter.Convert(rawValue), "");
        }

        public override Byte[] ConvertBack(FloatingPointWithError value)
        {
            // Only the number is written; the error message is not encoded.
            return _floatConverter.ConvertBack(value.Value);
        }

        public override FloatingPointWithError Update(Byte[] rawValue, FloatingPointWithError oldValue)
        {
            return Convert(rawValue);
        }
    }
}
