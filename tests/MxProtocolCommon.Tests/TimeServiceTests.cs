/*
 * Checks TimeServiceContainer30, which reads UTC seconds from one register pair and writes them to
 * another. It pairs them with a zone offset in minutes and a trigger register. SetTime converts
 * local time to UTC and writes the seconds, zone and trigger, and GetTime turns the read registers
 * back into local time in the zone, or UTC when no zone address is given.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalmenex.MxProtocolCommon.Services;
using Xunit;

namespace Jalmenex.MxProtocolCommon.Tests
{
    public class TimeServiceTests : DeviceTestBase
    {
        private static readonly TimeZoneInfo PlusThree =
            TimeZoneInfo.CreateCustomTimeZone("Plus three", TimeSpan.FromHours(3), "Plus three", "Plus three");

        /// <summary>
        /// 2026-12-14 09:00:03 UTC in seconds since 2000, low register first.
        /// </summary>
        private static readonly ushort[] UtcRegisters = { 0x6C93, 0x32B2 };

        /// <summary>
        /// Read pair at 0x0010, write pair at 0x0020, optional zone register, trigger at 0x0040,
        /// then the lengths 4, 4 and 2.
        /// </summary>
        private IMxTimeService Service(ushort? timeZoneAddress) =>
            new TimeServiceContainer30(_connection, 0x0010, 0x0020, timeZoneAddress, 0x0040, 4, 4, 2);

        [Fact]
        public async Task SetTimeWritesUtcThreeSecondsAheadThenTheZoneThenTheTrigger()
        {
            // 12:00 at +3 is 09:00:00 UTC, written three seconds ahead as 09:00:03.
            await Service(0x0030).SetTime(_master, new MxTime(new DateTime(2026, 12, 14, 12, 0, 0), PlusThree));

            Assert.Equal(UtcRegisters, _slave.HoldingRegisters.Skip(0x0020).Take(2));
            // The zone is written as 180 minutes.
            Assert.Equal(180, _slave.HoldingRegisters[0x0030]);
            Assert.Equal(1, _slave.HoldingRegisters[0x0040]);
        }

        [Fact]
        public async Task GetTimeGivesLocalTimeInTheRegistersZoneOrUtcWithoutOne()
        {
            // The read pair gets the same seconds, and the zone is set to 180 minutes.
            UtcRegisters.CopyTo(_slave.HoldingRegisters, 0x0010);
            _slave.HoldingRegisters[0x0030] = 180;

            var local = await Service(0x0030).GetTime(_master);
            // With no zone address the zone register is ignored and the time stays in UTC.
            var utc = await Service(null).GetTime(_master);

            Assert.Equal(new DateTime(2026, 12, 14, 12, 0, 3), local.DateTime);
            Assert.Equal(TimeSpan.FromHours(3), local.TimeZoneOffset.BaseUtcOffset);
            Assert.Equal(new DateTime(2026, 12, 14, 9, 0, 3), utc.DateTime);
            Assert.Equal(TimeZoneInfo.Utc, utc.TimeZoneOffset);
        }
    }
}
