/*
 * Lists the value types a protocol parameter can take: numeric kinds, enumerations, date and time
 * forms, strings and raw byte streams.
 */
using System;
using System.Linq;

namespace Jalmenex.MxProtocolCommon
{
    #region Typedefinitions from Modbus Communication Protocols Reference
    /// <summary>
    /// Members have no explicit values, so they number in declaration order from Float = 0 to
    /// Stream = 9, and reordering them changes those numbers.
    /// </summary>
    public enum ProtocolValueTypes
    {
        /// <summary>Float</summary>
        Float,
        /// <summary>Fix-point float</summary>
        FixPointFloat,
        /// <summary>Unsigned integer</summary>
        Unsigned,
        /// <summary>Signed integer</summary>
        Signed,
        /// <summary>Enumeration</summary>
        Enum,
        /// <summary>DateTime</summary>
        DateTime,
        /// <summary>Date</summary>
        Date,
        /// <summary>Time</summary>
        Time,
        /// <summary>String</summary>
        String,
        /// <summary>Stream array</summary>
        Stream
    }
    #endregion
}
