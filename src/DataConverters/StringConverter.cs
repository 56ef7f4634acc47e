/*
 * Text converter whose code page follows the current culture's two-letter language code through
 * SupportedLanguages, falling back to 1251 when that language is not listed. Reading strips
 * InvalidCharacters from the decoded text; writing pads with zero bytes up to _dataLength.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Jalmenex.MxProtocolCommon.DataConverters
{
    public class StringConverter : BaseSimpleTypeConverter<String>
    {
        public StringConverter(Int32 dataLength) : base(dataLength)
        {
        }

        public override String Convert(Byte[] rawValue)
        {
            Int32 codePage;

            try 
            {
                codePage = SupportedLanguages.LanguageToModificator[CultureInfo.CurrentCulture.TwoLetterISOLanguageName].TableCode;
            }
            catch(System.Collections.Generic.KeyNotFoundException)
            {
                codePage = 1251; // значение по умолчанию (кириллический алфавит)
            }

            // The whole of rawValue is decoded; it is not cut to _dataLength.
            return Encoding.GetEncoding(codePage)
                .GetString(rawValue).ReplaceAll(InvalidCharacters.Characters, "");
        }

        public override Byte[] ConvertBack(String value)
        {
            Int32 codePage;
            try
            {
                codePage = SupportedLanguages.LanguageToModificator[CultureInfo.CurrentCulture.TwoLetterISOLanguageName]
                    .TableCode;
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                // значение по умолчанию (кириллический алфавит)
                codePage = 1251;
            }

            Byte[] stringBytes = Encoding.GetEncoding(codePage).GetBytes(value);

            // Strings that already fill or exceed _dataLength are returned at full length, not
            // truncated; in a single-byte code page "AB" with length 5 becomes 41 42 00 00 00.
            if (stringBytes.Length >= _dataLength)
                return stringBytes;

            var adder = new Byte[_dataLength - stringBytes.Length];

            for (Int32 i = 0; i < adder.Length; i++)
                adder[i] = 0;

            return stringBytes.Concat(adder).ToArray();
        }
    }
}
