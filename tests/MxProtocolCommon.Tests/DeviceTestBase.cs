using Jalmenex.MxProtocolCommon.Connections;
using Jalmenex.MxProtocolCommon.Cryptography;
using Modbus.Device;

namespace Jalmenex.MxProtocolCommon.Tests
{
    /// <summary>
    /// The library as a caller joins it: a connection with the DES crypter, over a master that talks
    /// to the stand-in device.
    /// </summary>
    public abstract class DeviceTestBase
    {
        protected readonly ModbusSlave _slave = new ModbusSlave();
        protected readonly ModbusMaster _master;
        protected readonly ModbusConnection _connection = new ModbusConnection(1, new MxDesCrypter());

        protected DeviceTestBase()
        {
            _master = new ModbusMaster(_slave);
        }
    }
}
