/*
 * Reads the device archive and turns it into entries. The index file is read first, and its
 * length, at four bytes per file, gives the number of archive files. Those files are then read one
 * after another from consecutive addresses starting at ArchiveStartAddress, and their bytes are
 * concatenated and handed to the injected parser record by record. The reads are chained through
 * continuations that end in a TaskCompletionSource, so the caller sees only the final byte array
 * or the first failure that is not a SlaveException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Modbus;
using Modbus.Device;
using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.Archive;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Сервис архива для четвертой версии протокола.
    /// </summary>
    public sealed class ArchiveServiceVersion4 : MxService, IMxArchiveService
    {
        /// <summary>
        /// Decides where records end and how they split; CreateEntry expects the fields as date,
        /// hex parameter code, hex value and a fourth text field, in that order.
        /// </summary>
        private readonly IArchiveParser _parser;

        /// <summary>
        /// Создает экземпляр сервиса архива.
        /// </summary>
        /// <param name="connection">Соединение с устройством.</param>
        /// <param name="parser">Парсер, определяющий формат ответа для архива.</param>
        public ArchiveServiceVersion4(IModbusConnection connection, IArchiveParser parser) : base(connection)
        {
            _parser = parser ?? throw new ArgumentNullException(nameof(parser));
        }

        public Task<IEnumerable<IArchiveEntry>> ReadArchive(IModbusMaster master, string password = "")
        {
            // A failed read makes t.Result throw inside this continuation, so the returned task
            // faults with that exception nested in its own.
            return ReadArchiveAsync(master, password)
                .ContinueWith(t => ParseArchive(t.Result), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Выполняет асинхронное чтение файла архива.
        /// </summary>
        /// <param name="master">Мастер устройств.</param>
        /// <param name="password">Пароль.</param>
        /// <returns>Возвращает массив байтов с содержимым файла архива.</returns>
        private Task<byte[]> ReadArchiveAsync(IModbusMaster master, string password = "")
        {
            var resultArchive = new List<byte>();
            var taskSource = new TaskCompletionSource<byte[]>();
            _connection.ReadFile(master, ProtocolConstants.ArchiveIndexFileAddress, password)
                .ContinueWith(t =>
                {
                    // A failed index read fails the whole operation with the innermost exception,
                    // and no archive file is requested.
                    if (t.Exception != null)
                    {
                        taskSource.TrySetException(t.Exception.Flatten().GetBaseException());
                        return;
                    }
                    // ReadArchivePart reads its first file before it compares against the count,
                    // so even an index shorter than four bytes leads to one file read.
                    ReadArchivePart(master, ArchiveFilesCount(t.Result), taskSource, resultArchive, password);
                });
            return taskSource.Task;
        }

        /// <summary>
        /// Рекурсивно читает информацию о каждом файле с архива.
        /// </summary>
        /// <param name="master">Мастер устройств.</param>
        /// <param name="filesCount">Количество доступных файлов с архива.</param>
        /// <param name="taskCompletionSource">Объект, хранящий информацию об успешности задачи чтения.</param>
        /// <param name="resultArchive">Полученный на текущий момент архив.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="currentFileIndex">Текущий индекс файла, необходимый для чтения.</param>
        private void ReadArchivePart(IModbusMaster master, int filesCount, TaskCompletionSource<byte[]> taskCompletionSource, List<byte> resultArchive, string password = "", int currentFileIndex = 0)
        {
            // File addresses are ArchiveStartAddress plus the index, e.g. index 2 is read from
            // 0x1002; the cast keeps the low 16 bits.
            var currentRawTask = _connection.ReadFile(master, (ushort)(ProtocolConstants.ArchiveStartAddress + currentFileIndex), password);
            currentRawTask.ContinueWith(t =>
            {
                Exception exception;
                // A SlaveException means the device answered this file with an error; the file is
                // passed over and reading moves on, while any other fault ends the whole read.
                if (t.IsFaulted)
                {
                    exception = t.Exception.Flatten().GetBaseException();
                    if (!(exception is SlaveException))
                    {
                        taskCompletionSource.TrySetException(exception);
                        return;
                    }
                }
                else
                {
                    resultArchive.AddRange(t.Result);
                }
                // Advances one file per completed read: with filesCount 3, files 0, 1 and 2 are
                // read and the result is set after the third. Each read is started from the
                // previous continuation, so resultArchive is only touched by one continuation at a
                // time.
                if (++currentFileIndex >= filesCount)
                {
                    taskCompletionSource.TrySetResult(resultArchive.ToArray());
                    return;
                }
                ReadArchivePart(master, filesCount, taskCompletionSource, resultArchive, password, currentFileIndex);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Вычисляет, доступное количество файлов с архивом для чтения.
        /// </summary>
        /// <param name="indexFile">Файл с информацией об индексах доступных файлов с архивом для чтения.</param>
        /// <returns>Возвращает количество доступных файлов.</returns>
        private static int ArchiveFilesCount(byte[] indexFile) => indexFile.Length / 4;

        /// <summary>
        /// Выполняет парсинг строки с архивом.
        /// </summary>
        /// <param name="file">Файл с архивом.</param>
        /// <returns>Возвращает сгенерированный список событий из архива.</returns>
        private IEnumerable<IArchiveEntry> ParseArchive(byte[] file)
        {
            var archiveList = new List<IArchiveEntry>();
            using (var memory = new MemoryStream(file))
            {
                // The parser owns the stream position: each ReadFields call has to consume a
                // record for this loop to advance.
                while (!_parser.IsEndOfData(memory))
                {
                    // A record whose parameter code isn't hex gives no entry.
                    var entry = CreateEntry(_parser.ReadFields(memory));
                    if (entry != null)
                    {
                        archiveList.Add(entry);
                    }
                }
            }
            return archiveList;
        }

        /// <summary>
        /// Field 1 is parsed as hex and re-emitted in decimal, e.g. "1A" becomes "26"; field 2 is
        /// hex text whose bytes are reversed, so "0102" yields {0x02,0x01}. A field 0 that is not a
        /// DateTime throws InvalidCastException.
        /// </summary>
        private ArchiveEntry CreateEntry(object[] rawEntry)
        {
            var dateTime = (DateTime)rawEntry[0];
            if (!int.TryParse(rawEntry[1].ToString(), NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out var parameterCode))
            {
                return null;
            }
            var value = rawEntry[2].ToString().StringToByteArray().Reverse();
            return new ArchiveEntry(dateTime, parameterCode.ToString(), value, rawEntry[3].ToString());
        }
    }
}
