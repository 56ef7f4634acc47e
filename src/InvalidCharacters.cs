/*
 * Lazily builds and caches the set of control characters to strip from text: codes 0 to 31 except
 * the line feed, 31 characters in all.
 */
using System.Collections.Generic;

namespace Jalmenex.MxProtocolCommon
{
    /// <summary>
    /// Символы для обработки.
    /// </summary>
    internal static class InvalidCharacters
    {
        /// <summary>
        /// Символы, которые необходимо убрать из последовательности.
        /// </summary>
        private static char[] _invalidCharacters;

        /// <summary>
        /// Возвращает список запрещённых символов.
        /// </summary>
        public static char[] Characters
        {
            get
            {
                // Built on first access and cached; every caller gets the same array instance, so
                // changing its contents changes it for all later callers.
                if (_invalidCharacters == null)
                {
                    var listInvalidChrs = new List<char>();
                    for (var i = 0; i < 32; i++)
                    {
                        if (i != 10) //символ перевода строки
                            listInvalidChrs.Add((char) i);
                    }
                    _invalidCharacters = listInvalidChrs.ToArray();
                }
                return _invalidCharacters;
            }
        }
    }
}
