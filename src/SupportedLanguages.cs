/*
 * Maps language codes to the device's language modifiers and to the code pages used to decode
 * their text, and picks the main locale from the set a device reports.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.MxProtocolCommon
{
    /// <summary>
    /// Класс, описывающий поддерживаемые протоколом наборы языков.
    /// </summary>
    public class SupportedLanguages
    {
        static SupportedLanguages()
        {
            LanguageToModificator = new Dictionary<string, ModificatorToAscii>
            {
                { "en", new ModificatorToAscii(0x81, 850) },
                { "ru", new ModificatorToAscii(0x82, 1251) },
                { "de", new ModificatorToAscii(0x83, 850) },
                { "uk", new ModificatorToAscii(0x84, 1251) }
            };
        }

        /// <summary>
        /// Свойство, реализующее сопоставление модификатора и ANSI-таблицы.
        /// </summary>
        public static Dictionary<string, ModificatorToAscii> LanguageToModificator { get; }

        /// <summary>
        /// Searches the four entries by modifier, e.g. 0x83 gives 850 and 0x82 gives 1251.
        /// </summary>
        public static int GetTableCodeByLocale(int locale)
        {
            // A modifier that isn't in the table falls back to code page 1251, as StringConverter does.
            return LanguageToModificator.FirstOrDefault(e => e.Value.Modificator == locale).Value?.TableCode ?? 1251;
        }

        /// <summary>
        /// Null gives 0x81 and a single locale is returned as is. With two, the first one other
        /// than 0x81 wins, or 0 if both are 0x81. With three or more, and also with an empty
        /// sequence, only 0x82 is chosen, and 0 is returned when it is absent.
        /// </summary>
        public static int GetMainDevLocale(IEnumerable<int> locales)
        {
            if (locales == null) return 0x81;
            if (locales.Count() == 1) return locales.First();
            if (locales.Count() == 2) return locales.FirstOrDefault(m => m != 0x81);
            else return locales.FirstOrDefault(m => m == 0x82);
        }

        /// <summary>
        /// Класс, описывающий соответствие модификатора языка и кодовой таблицы.
        /// </summary>
        public class ModificatorToAscii
        {
            internal ModificatorToAscii(int modificator, int tableCode)
            {
                TableCode = tableCode;
                Modificator = modificator;
            }

            public int TableCode { get; }
            public int Modificator { get; }
        }
    }
}
