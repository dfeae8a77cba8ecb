/*
 * Checks that Open on a port path that does not exist returns without throwing and leaves IsOpen
 * false, the case Tls10.Connect tests for after opening.
 */
using System.IO.Ports;
using Xunit;

namespace JalviRel.DeviceInterface.Evrara.Tests
{
    public class SerialPortFixedTests
    {
        [Fact]
        public void OpenOnAMissingPortLeavesItClosed()
        {
            using var port = new SerialPortFixed("/dev/ttyNoSuchPort", 9600, Parity.None, 8, StopBits.One);
            port.Open();
            Assert.False(port.IsOpen);
        }
    }
}
