/*
 * Reads and sets a device clock held as seconds since the protocol start, with an optional
 * time-zone register. GetTime reads the UTC value and, when a zone address and size are both
 * configured, the zone as well, returning local time with that zone. SetTime writes 0 to a trigger
 * register, writes the new UTC time and the zone, waits one second and then writes 1 to the
 * trigger. Both methods chain task continuations into a TaskCompletionSource and return its task
 * rather than awaiting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Modbus.Device;
using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.DataConverters;

namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Класс для работы с контейнерами версии 3.0
    /// </summary>
    public sealed class TimeServiceContainer30 : MxService, IMxTimeService
    {
        private readonly ushort _timeReadAddress;
        private readonly ushort _timeWriteAddress;
        /// <summary>
        /// The zone address and its size must both be set for any zone read or write to happen;
        /// otherwise GetTime returns bare UTC and SetTime skips the zone.
        /// </summary>
        private readonly UInt16? _timeZoneAddress;
        private readonly UInt16 _triggerAddress;
        private readonly Int32 _timeWriteValueSize;
        private readonly Int32 _timeReadValueSize;
        private readonly Int32? _timeZoneValueSize;

        public TimeServiceContainer30(IModbusConnection connection, ushort timeReadAddress, ushort timeWriteAddress,
            UInt16? timeZoneAddress, UInt16 triggerAddress, Int32 timeWriteValueSize, Int32 timeReadValueSize,
            Int32? timeZoneValueSize) : base(connection)
        {
            _timeReadAddress = timeReadAddress;
            _timeWriteAddress = timeWriteAddress;
            _timeZoneAddress = timeZoneAddress;
            _triggerAddress = triggerAddress;
            _timeWriteValueSize = timeWriteValueSize;
            _timeReadValueSize = timeReadValueSize;
            _timeZoneValueSize = timeZoneValueSize;
        }

        public Task<IMxTime> GetTime(IModbusMaster master)
        {
            var timeConverter = new DateTimeConverter(_timeReadValueSize);
            var taskSource = new TaskCompletionSource<IMxTime>();

            // Sizes are in bytes and a register holds two, so 4 bytes read 2 registers; sizes of 1
            // or less still read one register.
            var words = (ushort) (_timeReadValueSize > 1 ? _timeReadValueSize / 2 : 1);
            var utcTimeTask = _connection.ReadParameter(master, _timeReadAddress, words, timeConverter);

            // NotOnRanToCompletion together with NotOnCanceled leaves only the faulted case;
            // Flatten and GetBaseException unwrap the nested AggregateException so the caller sees
            // the innermost error.
            utcTimeTask.ContinueWith(t => taskSource.TrySetException(t.Exception.Flatten().GetBaseException()),
                TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled |
                TaskContinuationOptions.ExecuteSynchronously);

            utcTimeTask.ContinueWith(t =>
                {
                    var utcTime = t.Result;

                    if (!_timeZoneAddress.HasValue || !_timeZoneValueSize.HasValue)
                        taskSource.TrySetResult(new MxTime(utcTime));
                    else
                    {
                        var tzConverter = new TimeZoneConverter(_timeZoneValueSize.Value);
                        var tzWords = (ushort) (_timeZoneValueSize > 1 ? _timeZoneValueSize.Value / 2 : 1);
                        var tzTask = _connection.ReadParameter(master, _timeZoneAddress.Value, tzWords, tzConverter);

                        tzTask.ContinueWith(t1 => taskSource.TrySetException(t1.Exception.Flatten().GetBaseException()),
                            TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled |
                            TaskContinuationOptions.ExecuteSynchronously);

                        tzTask.ContinueWith(t1 =>
                            {
                                var tz = t1.Result;
                                // The device value is UTC and is shifted into the local time of
                                // the zone just read.
                                var time = TimeZoneInfo.ConvertTimeFromUtc(utcTime, tz);

                                taskSource.TrySetResult(new MxTime(time, tz));
                            }, TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
                    }
                }, TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.ExecuteSynchronously);

            return taskSource.Task;
        }

        public Task SetTime(IModbusMaster master, IMxTime time)
        {
            var taskSource = new TaskCompletionSource<Boolean>();
            var triggerConverter = new UnsignedConverter(1);

            // The trigger register is written with 0 twice in a row before the time is written,
            // and gets 1 only at the very end.
            _connection.WriteParameter((UInt64)0, master, _triggerAddress, triggerConverter)
                .ContinueWithOnlyOnFaulted(taskSource)
                .ContinueWithNotOnFaulted(() =>
                {
                    _connection.WriteParameter((UInt64)0, master, _triggerAddress, triggerConverter)
                        .ContinueWithOnlyOnFaulted(taskSource)
                        .ContinueWithNotOnFaulted(() =>
                        {
                            // Kind is forced to Unspecified because ConvertTimeToUtc throws when a
                            // Local or Utc kind does not match the given zone; the time written is
                            // three seconds ahead of the requested one.
                            var dateTimeToSet =
                                DateTime.SpecifyKind(time.DateTime, DateTimeKind.Unspecified)
                                    .AddSeconds(3);

                            var dateTimeConverter = new DateTimeConverter(_timeWriteValueSize);
                            _connection.WriteParameter(TimeZoneInfo.ConvertTimeToUtc(dateTimeToSet, time.TimeZoneOffset),
                                    master, _timeWriteAddress, dateTimeConverter)
                                .ContinueWithOnlyOnFaulted(taskSource)
                                .ContinueWithNotOnFaulted(() => WriteTimeZoneOffset(master, time)
                                    .ContinueWithOnlyOnFaulted(taskSource)
                                    .ContinueWithNotOnFaulted(() =>
                                    {
                                        // Blocks the continuation's thread for one second between
                                        // writing the zone and setting the trigger.
                                        Thread.Sleep(1000);

                                        // Setting the trigger to 1 is the last write; only after
                                        // it does taskSource get its true result.
                                        _connection.WriteParameter((UInt64)1, master, _triggerAddress,
                                                triggerConverter)
                                            .ContinueWithOnlyOnFaulted(taskSource)
                                            .ContinueWithNotOnFaulted(() => taskSource.SetResult(true));
                                    }));
                        });
                });

            return taskSource.Task;
        }

        private Task WriteTimeZoneOffset(IModbusMaster master, IMxTime time)
        {
            if (!_timeZoneAddress.HasValue || !_timeZoneValueSize.HasValue)
            {
                // With no zone configured a completed task is returned, so the SetTime chain
                // continues without a zone write.
                return Task.CompletedTask;
            }

            var tzConverter = new TimeZoneConverter(_timeZoneValueSize.Value);
            return _connection.WriteParameter(time.TimeZoneOffset, master, _timeZoneAddress.Value, tzConverter);
        }
    }
}
