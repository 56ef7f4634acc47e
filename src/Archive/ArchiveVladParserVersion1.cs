/*
 * Parses one archive record from a seekable stream. A record is a 4-byte timestamp, one skipped
 * byte, then Windows-1251 text fields, each ended by ';' or LF, with a CR closing the record.
 * Callers alternate ReadFields and IsEndOfData, and a record closed by CR leaves the stream on the
 * next record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Jalmenex.MxProtocolCommon.DataConverters;

namespace Jalmenex.MxProtocolCommon.Archive
{
    public class ArchiveVladParserVersion1 : IArchiveParser
    {
        private const byte EndOfLine = 0x0D;
        private const byte EndOfFields = 0x0A;
        private const byte Delimeter = 0x3B;

        private const int TimeLength = 4;
        readonly Encoding _encoding;
        readonly DateTimeConverter _timeConverter;

        public ArchiveVladParserVersion1()
        {
            _encoding = Encoding.GetEncoding(1251); // Windows-1251
            _timeConverter = new DateTimeConverter(TimeLength); // Время и Дата записаны в 4-х байтовое число
        }

        public object[] ReadFields(Stream stream)
        {
            List<object> fields = new List<object>();

            int b;

            var dateTimeBuffer = new byte[TimeLength];
            stream.Read(dateTimeBuffer, 0, TimeLength);
            var time = _timeConverter.Convert(dateTimeBuffer);
            fields.Add(time);
            // после поля Даты и Времени пропускаем один байт
            stream.Seek(1, SeekOrigin.Current);

            // The second ReadByte runs only when the first byte is not CR, and it checks that
            // another byte exists. For "12;ab\n\r" the fields are "12" and "ab", and the CR stops
            // the loop.
            while ((b = stream.ReadByte()) != EndOfLine && stream.ReadByte() != -1) // Читаем до конца строки \r -> 0x0D или до конца архива
            {
                // Both peeked bytes are given back so the scan starts at the field's first byte.
                stream.Position -= 2;
                long startFieldPosition = stream.Position;
                do
                {
                    b = stream.ReadByte(); // Определяем конец результата, равен \n ->0x0A или ';' -> 0x3B 
                } while (b != Delimeter && b != EndOfFields && b != -1);
                // Stepping back onto the delimiter keeps it out of the length. At end of stream
                // ReadByte consumed nothing.
                if (b != -1)
                    stream.Position--; // Перемещаемся на предыдущую позицию
                long endFieldPosition = stream.Position;
                long fieldLenght = endFieldPosition - startFieldPosition;

                // A delimiter right at the field start, as in ";;", gives length 0 and throws.
                if (fieldLenght <= 0)
                    throw new ArgumentException("ArchiveVladParserVersion1.ReadFields fieldLength = 0");

                var field = new byte[fieldLenght];
                stream.Seek(startFieldPosition, SeekOrigin.Begin);
                stream.Read(field, 0, (int)fieldLenght);
                // Skips the delimiter that ended the field.
                stream.Seek(1, SeekOrigin.Current);

                string result = _encoding.GetString(field);
                fields.Add(result);
            }

            return fields.ToArray();
        }

        public bool IsEndOfData(Stream stream)
        {
            return stream.Position >= stream.Length;
        }
    }
}
