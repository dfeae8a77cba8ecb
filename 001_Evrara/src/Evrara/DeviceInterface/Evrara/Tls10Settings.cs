using JalviRel.DsscDevices;

namespace JalviRel.DeviceInterface.Evrara
{
	public class Tls10Settings : Settings, IMonochromatorSettings
	{
		private int m_CommPort;
		private double m_LowLimitSwitch;

		/// <summary>
		/// n of the COMn port the light source is on.
		/// </summary>
		public int CommPort
		{
			get { return m_CommPort; }
			set
			{
				m_CommPort = value;
				OnSettingChanged("CommPort");
			}
		}

		/// <summary>
		/// Wavelength (nm) at the monochromator's low limit switch, where it homes.
		/// </summary>
		public double LowLimitSwitch
		{
			get { return m_LowLimitSwitch; }
			set
			{
				m_LowLimitSwitch = value;
				OnSettingChanged("LowLimitSwitch");
			}
		}
	}
}
