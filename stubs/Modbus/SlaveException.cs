// Stand-in for the Modbus master library, which no registry here serves: only what MxProtocolCommon calls.
using System;

namespace Modbus
{
    /// <summary>
    /// The device's exception answer: the request named a file or registers that it doesn't hold.
    /// </summary>
    public class SlaveException : Exception
    {
        public SlaveException(string message) : base(message)
        {
        }
    }
}
