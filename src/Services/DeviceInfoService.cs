/*
 * Reads the device status file and splits it into main and additional parameters. The file's first
 * row is probed for its text encoding, and the rest is parsed as semicolon-separated text. Rows
 * whose first field is hex become additional parameters with byte values. All other rows become
 * main parameters, whose known names are translated and whose values may be reformatted. Rows that
 * fail to parse or build are dropped silently.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Modbus.Device;
using Microsoft.VisualBasic.FileIO;
using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.DataConverters;
using Jalmenex.MxProtocolCommon.Properties;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Сервис для получения информации об устройстве из мастер устройства.
    /// </summary>
    public class DeviceInfoService : MxService, IMxDeviceInfoService
    {
        /// <summary>
        /// Таблица перевода информационных параметров из статусного файла.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, Func<string, string>>> DeviceInfoesToUserFriendly
            = new Dictionary<string, Tuple<string, Func<string, string>>>
            {
                { "Device name", new Tuple<string, Func<string, string>>(Resources.DeviceNameInfo, str => str) },
                { "Software version", new Tuple<string, Func<string, string>>(Resources.SoftwareVersionInfo, str => str) },
                { "Serial number", new Tuple<string, Func<string, string>>(Resources.SerialNumberInfo, str => str) },
                { "Time", new Tuple<string, Func<string, string>>(Resources.ConfigurationProtocolTimeInfo, str => new DateTimeConverter(4).Convert(str.StringToByteArray().Reverse().ToArray()).ToString()) }
            };

        public DeviceInfoService(IModbusConnection connection) : base(connection) { }

        /// <summary>
        /// Считывает информацию об устройстве из «статусного файла» (Status File).
        /// </summary>
        /// <param name="master">Мастер устройство.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="additionalParamsLocalization">Локализация имени дополнительных параметров.</param>
        /// <returns>Возвращает информацию из «статусного файла».</returns>
        /// <seealso cref="IDeviceInfo"/>
        public Task<IDeviceInfo> ReadInformation(IModbusMaster master, string password = null, IDictionary<string, string> additionalParamsLocalization = null)
        {
            // A failed read makes t.Result throw inside the continuation, so the returned task
            // faults with the read's exception nested in it.
            return _connection.ReadFile(master, ProtocolConstants.StatusFileAddress, password)
                .ContinueWith(t =>
                {
                    var file = t.Result;
                    var encoding = GetFileEncoding(file);
                    return ParseStatusFile(file, encoding, additionalParamsLocalization);
                }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private Encoding GetFileEncoding(byte[] file)
        {
            // The first line is read as ASCII, which is enough to read an encoding name from an
            // XML header.
            using (var sr = new StreamReader(new MemoryStream(file), Encoding.ASCII))
            {
                var fileFirstRow = sr.ReadLine();
                // Any failure, such as an empty file, a first row that is not XML, a missing
                // attribute or an unknown encoding name, falls back to code page 1251.
                try
                {
                    // The first row is an XML declaration that names the encoding, or an element whose
                    // first attribute does.
                    using (var xmlReader = XmlReader.Create(new StringReader(fileFirstRow)))
                    {
                        xmlReader.Read();
                        return Encoding.GetEncoding(xmlReader.NodeType == XmlNodeType.XmlDeclaration
                            ? xmlReader.GetAttribute("encoding") : xmlReader.GetAttribute(0));
                    }
                }
                catch (Exception)
                {
                    return Encoding.GetEncoding(1251);
                }
            }
        }

        private IDeviceInfo ParseStatusFile(byte[] file, Encoding encoding, IDictionary<string, string> additionalParamsLocalization)
        {
            var mainParams = new List<IDeviceParameterInfo<string>>();
            var additionalParams = new List<IDeviceParameterInfo<IEnumerable<byte>>>();
            // TextFieldParser treats quoted fields as one by default, so a semicolon inside quotes
            // does not split a field.
            using (var parser = new TextFieldParser(new MemoryStream(file), encoding))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(";");
                // Skips the first row, the one GetFileEncoding inspected.
                parser.ReadLine();
                while (!parser.EndOfData)
                {
                    // Rows with fewer than three fields, or whose value can't be converted, throw
                    // while building and are skipped by the catch, so one bad row does not stop
                    // the rest.
                    try
                    {
                        var fields = parser.ReadFields();
                        // A first field that parses as hex, e.g. "00A1", marks an additional
                        // parameter; a name such as "Device name" fails the parse and becomes a
                        // main parameter, though a word made only of hex letters, such as "Face",
                        // would count as additional.
                        if (int.TryParse(fields[0], NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out _))
                        {
                            additionalParams.Add(CreateAdditionalParameter(fields, additionalParamsLocalization));
                        }
                        else
                        {
                            mainParams.Add(CreateMainParameter(fields));
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }
            return new DeviceInfo(mainParams, additionalParams);
        }

        /// <summary>
        /// The hex code itself is the lookup key for a localized name and serves as the name when
        /// no translation exists; the value's hex text becomes bytes in reversed order, e.g. "0A0B"
        /// gives {0x0B,0x0A}.
        /// </summary>
        private DeviceParameterInfo<IEnumerable<byte>> CreateAdditionalParameter(string[] fields, IDictionary<string, string> additionalParamsLocalization)
        {
            string name;
            if (additionalParamsLocalization != null && additionalParamsLocalization.ContainsKey(fields[0]))
            {
                name = additionalParamsLocalization[fields[0]];
            }
            else
            {
                name = fields[0];
            }
            return new DeviceParameterInfo<IEnumerable<byte>>(name, fields[1].StringToByteArray().Reverse(), fields[2]);
        }

        /// <summary>
        /// Known names get a resource text as name and their value passed through the matching
        /// converter; "Time" is turned into hex bytes, reversed and given to DateTimeConverter(4).
        /// Unknown names keep both name and value as they came.
        /// </summary>
        private DeviceParameterInfo<string> CreateMainParameter(string[] fields)
        {
            string name, value; 
            if (DeviceInfoesToUserFriendly.ContainsKey(fields[0]))
            {
                name = DeviceInfoesToUserFriendly[fields[0]].Item1;
                value = DeviceInfoesToUserFriendly[fields[0]].Item2(fields[1]);
            }
            else
            {
                name = fields[0];
                value = fields[1];
            }
            return new DeviceParameterInfo<string>(name, value, fields[2]);
        }
    }
}
