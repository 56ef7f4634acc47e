/*
 * Pairs a device date and time with the time zone it was reported in, defaulting to UTC when none
 * is given.
 */
using System;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Класс, описывающий время работы МХ устройства.
    /// </summary>
    public class MxTime : IMxTime
    {
        /// <summary>
        /// Инициализирует новый экземпляр данного класса.
        /// </summary>
        /// <param name="dateTime">Значение класса <see cref="DateTime"/>, содержащее данные времени МХ устройства.</param>
        /// <param name="timeZoneOffset">Значение класса <see cref="TimeZoneInfo"/>, содержащий информацию о часовом поясе МХ устройства.
        /// Если данный параметр равен <c>null</c>, то в качестве часового пояса устанавливается <see cref="TimeZoneInfo.Utc"/>.</param>
        public MxTime(DateTime dateTime, TimeZoneInfo timeZoneOffset = null)
        {
            // The DateTime is kept as passed, with its Kind untouched; the zone is only stored
            // alongside it and is never applied to it.
            this.DateTime = dateTime;
            this.TimeZoneOffset = timeZoneOffset ?? TimeZoneInfo.Utc;
        }

        public DateTime DateTime { get; }
        public TimeZoneInfo TimeZoneOffset { get; }
    }
}
