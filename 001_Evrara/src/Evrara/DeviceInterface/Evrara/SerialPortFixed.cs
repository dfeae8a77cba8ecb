/*
 * Wraps SerialPort so that opening a port suppresses finalization of its underlying stream.
 * Disposal reads the base class's private stream field by reflection, disposes that stream
 * directly and re-registers the base stream for finalization before the normal base disposal runs.
 * Open swallows every exception, so callers learn of failure only through IsOpen.
 */
using System;
using System.Reflection;
using System.IO;

namespace JalviRel.DeviceInterface.Evrara
{
    public class SerialPortFixed : System.IO.Ports.SerialPort
    {

        #region "Constructors"

        public SerialPortFixed()
            : base()
        {
        }

        public SerialPortFixed(string portName)
            : base(portName)
        {
        }

        public SerialPortFixed(string portName, int baudRate)
            : base(portName, baudRate)
        {
        }

        public SerialPortFixed(string portName, int baudRate, System.IO.Ports.Parity parity)
            : base(portName, baudRate, parity)
        {
        }

        public SerialPortFixed(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits)
            : base(portName, baudRate, parity, dataBits)
        {
        }

        public SerialPortFixed(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits, System.IO.Ports.StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }

        #endregion

        public new void Open()
        {
            try
            {
                base.Open();

                // Finalization stays suppressed until Dispose re-registers the stream.
                GC.SuppressFinalize(this.BaseStream);
            }
            catch { }
        }

        public new void Dispose()
        {
            // The virtual override below also runs when a caller disposes through a plain
            // SerialPort reference.
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                Type ser_type = typeof(System.IO.Ports.SerialPort);
                // If the field is missing, ser_info is null, GetValue throws, and the outer catch
                // skips to base disposal.
                FieldInfo ser_info = ser_type.GetField("internalSerialStream", BindingFlags.Instance | BindingFlags.NonPublic);

                System.IO.Stream ser_stream = (System.IO.Stream)ser_info.GetValue(this);

                if (ser_stream != null)
                {
                    try { ser_stream.Dispose(); }
                    catch { }
                }

                // BaseStream throws when the port is closed; the catch then skips this step.
                GC.ReRegisterForFinalize(this.BaseStream);
            }
            catch { }

            // Reached on every path, even after the reflection steps fail.
            base.Dispose(disposing);
        }

    }
}
