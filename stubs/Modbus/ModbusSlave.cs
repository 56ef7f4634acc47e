// Stand-in MX device in memory, for the stand-in Modbus master; not the real library's slave.
using System.Collections.Generic;

namespace Modbus.Device
{
    /// <summary>
    /// An MX device in memory: its holding registers and its files by file number, for a caller to
    /// fill and read.
    /// </summary>
    public class ModbusSlave
    {
        public ushort[] HoldingRegisters { get; } = new ushort[65536];

        public IDictionary<ushort, byte[]> Files { get; } = new Dictionary<ushort, byte[]>();
    }
}
