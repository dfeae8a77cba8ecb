using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace JalviRel.DeviceInterface.Evrara
{
	/// <summary>
	/// Serial driver of the Tortavik TLS light source. Its protocol is plain ASCII, one command
	/// and one reply per line: "WL?", "WL <nm>", "STOPPED?", "HOME <nm>", "INIT", "HOMED?".
	/// Set commands reply "OK", queries their value, and a failed command "ERR <reason>".
	/// A reply that is an error or does not come in time raises an exception.
	/// </summary>
	public class Tls10
	{
		private SerialPortFixed	m_Port;
		private string			m_ComPort;
		private bool			m_bIsConnected;

		public string ComPort
		{
			get { return m_ComPort; }
			set { m_ComPort = value; }
		}

		/// <summary>
		/// Opens the port; connected only once the light source answers on it, else the port is closed again.
		/// </summary>
		public void Connect()
		{
			m_Port = new SerialPortFixed(m_ComPort, 9600, Parity.None, 8, StopBits.One);
			m_Port.NewLine = "\n";
			// A reply later than 1000 ms makes ReadLine throw TimeoutException, which Connect
			// treats as no light source.
			m_Port.ReadTimeout = 1000;
			m_Port.Open();

			// SerialPortFixed.Open can leave the port closed without throwing, so this is checked
			// before talking to it.
			if (m_Port.IsOpen)
			{
				try
				{
					// The WL? query is the handshake: only an answer marks the source connected.
					GetWavelength();
					m_bIsConnected = true;
				}
				catch (TimeoutException)
				{
					Disconnect();
				}
			}
		}

		public void Disconnect()
		{
			m_bIsConnected = false;
			if (m_Port != null)
			{
				m_Port.Dispose();
				m_Port = null;
			}
		}

		public bool IsConnected
		{
			get { return m_bIsConnected; }
		}

		/// <summary>
		/// Wavelength (nm) of the low limit switch, where Initialise homes to.
		/// </summary>
		public double HomeWavelength
		{
			// "R" with invariant culture keeps every digit and a '.' separator: 312.5 goes out as
			// "HOME 312.5".
			set { Send("HOME " + value.ToString("R", CultureInfo.InvariantCulture)); }
		}

		/// <summary>
		/// Homes the monochromator; returns once it is done.
		/// </summary>
		public void Initialise()
		{
			Send("INIT");
			while (!IsHomingDone)
			{
				Thread.Sleep(50);
			}
		}

		public bool IsHomingDone
		{
			get { return Send("HOMED?") == "1"; }
		}

		public double GetWavelength()
		{
			return double.Parse(Send("WL?"), CultureInfo.InvariantCulture);
		}

		public bool IsStopped
		{
			get { return Send("STOPPED?") == "1"; }
		}

		public void SetWavelength(double wavelength)
		{
			Send("WL " + wavelength.ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Replies are matched to commands only by order, one line each.
		/// </summary>
		private string Send(string command)
		{
			m_Port.WriteLine(command);
			string reply = m_Port.ReadLine();

			if (reply.StartsWith("ERR", StringComparison.Ordinal))
			{
				throw new IOException(String.Format("TLS on {0} answered '{1}' to '{2}'", m_ComPort, reply, command));
			}
			return reply;
		}
	}
}
