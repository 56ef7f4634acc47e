/*
 * Describes device information as named parameters with a value and quality. Main parameters hold
 * strings, and additional ones hold raw bytes.
 */
using System.Collections.Generic;

namespace Jalmenex.MxProtocolCommon.Services
{
    public interface IDeviceInfo
    {
        IEnumerable<IDeviceParameterInfo<string>> MainParameters { get; }

        IEnumerable<IDeviceParameterInfo<IEnumerable<byte>>> AdditionalParameters { get; }
    }

    public interface IDeviceParameterInfo<T>
    {
        string Name { get;  }

        T Value { get; }

        string Quality { get; }
    }
}
