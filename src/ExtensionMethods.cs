/*
 * Helpers for the byte, register and task plumbing used by the protocol code. Hex text becomes
 * bytes, and byte arrays are padded to even length, then swapped or split into 16-bit registers
 * and back. Task continuations forward faults or results. The register converters use
 * BitConverter, so register values follow the machine byte order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Jalmenex.MxProtocolCommon
{
    /// <summary>
    /// Методы-расширения для классов и типов.
    /// </summary>
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Заменяет разделители определённым значением.
        /// </summary>
        /// <param name="s">Исходная строка.</param>
        /// <param name="separators">Массив разделителей.</param>
        /// <param name="newVal">Новый разделитель.</param>
        /// <returns>Возвращает новую строку, которая получена после соединения устаревших разделителей новыми.</returns>
        public static string ReplaceAll(this string s, char[] separators, string newVal)
        {
            // Runs of consecutive separators collapse into one newVal and separators at either end
            // disappear, e.g. "a;;b;" with ';' and "," gives "a,b".
            return String.Join(newVal, s.Split(separators, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Преобразует строку с HEX-представлением в массив байтов.
        /// </summary>
        /// <param name="hex">Строка с HEX-представлением.</param>
        /// <returns>Возвращает массив байтов.</returns>
        public static byte[] StringToByteArray(this string hex) => Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();

        /// <summary>
        /// Выполняет преобразование последовательности байтов в соответствии с требованиями протокола Modbus.
        /// </summary>
        /// <param name="value">Массив байтов.</param>
        /// <returns>Возвращает массив байтов, переставленных в требуемом порядке.</returns>
        public static byte[] ModbusByteSwapping(this byte[] value)
        {
            // Odd-length input is copied and padded with a zero byte first; otherwise the swap
            // happens in place, so the caller's own array is changed and returned. Example:
            // {1,2,3} becomes {1,2,3,0} and then {2,1,0,3}.
            if (value.Length % 2 != 0)
            {
                var tempList = value.ToList();
                tempList.Add(0);
                value = tempList.ToArray();
            }
            for (int i = 0; i < value.Length; i += 2)
            {
                var temp = value[i];
                value[i] = value[i + 1];
                value[i + 1] = temp;
            }
            return value;
        }

        /// <summary>
        /// Преобразует массив байтов (разбивает массив на 2-байтные ячейки) в последовательность Ushort'ов, которые описаны протоколом Modbus TCP.
        /// </summary>
        /// <param name="value">Массив байтов.</param>
        /// <returns>Возвращает последовательность Ushort'ов.</returns>
        public static ushort[] ToModbusUshorts(this byte[] value)
        {
            // An odd length gets a trailing zero; each pair is then read with BitConverter, so on
            // a little-endian machine {0x01,0x02} gives register 0x0201.
            if (value.Length % 2 != 0)
                value = value.Concat(new byte[] { 0 }).ToArray();
            var registers = new ushort[value.Length / 2];
            for (var i = 0; i < registers.Length; i++)
            {
                registers[i] = BitConverter.ToUInt16(value, i * 2);
            }
            return registers;
        }

        /// <summary>
        /// Возвращает массив байтов с измененным порядком хранения (в прямом или обратном порядке).
        /// </summary>
        /// <param name="value">Массив байтов.</param>
        /// <returns>Возвращает массив байтов, переставленных в требуемом порядке.</returns>
        public static byte[] FromModbusUshorts(this ushort[] value)
        {
            // Inverse of ToModbusUshorts: each register adds two bytes in machine order, so an
            // odd-length array that went through ToModbusUshorts comes back one zero byte longer.
            var bytes = new byte[0];
            for (var i = 0; i < value.Length; i++)
            {
                bytes = bytes.Concat(BitConverter.GetBytes(value[i])).ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Возвращает результат выполнения задачи в случае, если она не была выполнена целиком.
        /// </summary>
        /// <typeparam name="T">Тип, передающий результат выполнения задачи чтения.</typeparam>
        /// <param name="task">Задача для выполнения.</param>
        /// <param name="taskCompletionSource"><see cref="TaskCompletionSource{Result}"/>, через неё отправляется результат выполнения задачи, после окончания.</param>
        public static Task ContinueWithOnlyOnFaulted<T>(this Task task, TaskCompletionSource<T> taskCompletionSource)
        {
            // The continuation runs only when the task faults and fails the completion source with
            // the innermost exception; TrySetException leaves an already completed source as it
            // is. The original task is returned, not the continuation.
            task.ContinueWith(t => taskCompletionSource.TrySetException(t.Exception.Flatten().GetBaseException()), TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        public static Task ContinueWithNotOnFaulted<TResult>(this Task<TResult> task, Action<TResult> callback)
        {
            task.ContinueWith(t => callback(t.Result), TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        public static Task ContinueWithNotOnFaulted(this Task task, Action callback)
        {
            // Only faults are excluded, so the callback also runs after the task is cancelled;
            // like the generic overload it runs synchronously and returns the original task.
            task.ContinueWith(t => callback(), TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        /// <summary>
        /// Swaps neighbouring registers in place, e.g. {1,2,3,4} becomes {2,1,4,3}; zero or one
        /// register is left as it is, and any other odd count throws ArgumentException.
        /// </summary>
        private static void WordSwap(ushort[] registers)
        {
            if (registers.Length == 0 || registers.Length == 1)
            {
                return;
            }

            if (registers.Length % 2 != 0)
            {
                throw new ArgumentException("The number of registers is not a multiple of 2");
            }

            for (int i = 0; i < registers.Length; i += 2)
            {
                ushort temp = registers[i];
                registers[i] = registers[i + 1];
                registers[i + 1] = temp;
            }
        }
    }
}
