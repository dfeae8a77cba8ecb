using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using JalviRel.DsscDevices;

namespace JalviRel.DeviceInterface.Evrara
{
	public class Tls10Device : IMonochromator, IDeviceController, IDeviceSearch, IDeviceError
	{
		private object m_TimerLock = new object();
		private object m_CommsLock = new object();

		private Timer						m_commsTimer;
		private Tls10						m_Tls10;
		private Tls10Settings				m_Settings;
		private	ParameterCollection.EditableParameterCollection	m_Parameters;

		private bool						m_bIsConnected;

		// used to delay the 'Set Point Reached' event until the monochromator 
		// has been at the set point for a period of time
		private int							m_nSetPointReachedCount;

		// used to ignore SetPointChanged events when the Monochromator is setting
		// the Wavelength parameter, and not the user
		private bool m_bIgnoreSetPointChange;

		

		public Tls10Device()
		{	
			// create components
			m_Tls10 = new Tls10();

			// setup settings
			Settings = new Tls10Settings();
            
			m_Parameters = new ParameterCollection.EditableParameterCollection();
			// The wavelength range is 0 to 1100 nm. It starts at 0, marked as reached, so the
			// device starts idle.
			Parameter param = new Parameter("Wavelength", "nm", 0, 1100, null);
			param.SetPoint = 0;
			param.SetPointHasNowBeenReached();
			m_Parameters.Add(param);

			// we want to know if anybody changes the setpoint value so we can send it to the device
			// also we need to know if the value is about to change, as this allows us to cancel
			// the change if its invalid. 
			param.ValidatingSetPoint += new EventHandler<Parameter.ValidatingSetPointEventArgs>(Param_ValidatingSetPoint);
			param.SetPointChanged += new EventHandler(Param_SetPointChanged);
		}
	
		///////////////////////////////////////////////////////////////////////
		//	IDevice members

		public string Name
		{
			get { return "Tortavik TLS"; }
		}

		public string Description
		{
			get { return "Supports the Tortavik TLS tunable light source"; }
		}

        public object Settings
        {
            get { return m_Settings; }

            private set
            {
                // The old settings object is unhooked first, so it no longer pushes changes to the
                // device. Null is allowed and leaves nothing hooked.
                if (m_Settings != null)
                {
                    m_Settings.SettingChanged -= Settings_SettingChanged;
                }

                if (value != null)
                {
                    ((Settings)value).SettingChanged += Settings_SettingChanged;
                }

                m_Settings = (Tls10Settings)value;
            }
        }

		public string SerialisedSettings
		{
			get
			{
				if (m_Settings == null)
				{
					return "";
				}

				return global::JalviRel.DeviceInterface.Settings.Serialize(m_Settings);
			}
			set
			{
				// An empty string clears the settings rather than deserialising.
				if (String.IsNullOrEmpty(value))
				{
					Settings = null;
				}
				else
				{
					Settings = global::JalviRel.DeviceInterface.Settings.Deserialize(typeof(Tls10Settings), value);
				}
			}
		}

		public ParameterCollection Parameters
		{
			get
			{
				if (m_Parameters == null )
				{
					return null;
				}
				return m_Parameters.ReadOnlyCollection;
			}
		}

		public void Connect()
		{
			try
			{
                if (OpenDevice(m_Settings.CommPort))
				{
					Initialise(false);
					StartTimer();
					m_bIsConnected = true;
				}
				else
				{
					throw new DeviceUserMsgException("Failed to connect to Monochromator.");
				}
			}
			finally
			{
				// Any failure, from opening, initialising or the explicit throw, leaves the flag
				// false, so the port is closed and the timer stopped before the exception
				// propagates.
				if (!m_bIsConnected)
				{
					Disconnect();
				}
			}
		}

		public void Disconnect()
		{
			// Polling is stopped before the port is closed.
			StopTimer();

			lock(m_CommsLock)
			{
				m_Tls10.Disconnect();
			}
			m_bIsConnected = false;
		}

		public bool IsConnected
		{
			get { return m_bIsConnected; }
		}

		public event EventHandler NewValues;
		protected void	OnNewValues(EventArgs e)
		{
			if(NewValues != null)
				NewValues(this, e);
		}

		public event EventHandler SetPointReached;
		protected void	OnSetPointReached(EventArgs e)
		{
			if(SetPointReached != null)
				SetPointReached(this, e);
		}
		
		IMonochromatorSettings IMonochromator.Settings
		{
			get { return m_Settings; }
		}

		public IDictionary<string, string> Search()
		{
			Dictionary<string, string> AvailablePorts = SetupDiWrap.GetComPorts("Prolific USB-to-Serial Comm Port");
			Dictionary<string, string> UsbSerialPorts = SetupDiWrap.GetComPorts("USB Serial Port");

			// On a duplicate port key, the entry from the first search is kept.
			foreach (string key in UsbSerialPorts.Keys)
				if (!AvailablePorts.ContainsKey(key))
					AvailablePorts.Add(key, UsbSerialPorts[key]);

			return AvailablePorts;
		}

		public void SetAddress(string Address)
		{
			// Takes the first "COMn" anywhere in the address, case-insensitively, so "com12" gives
			// port 12; an address with no match leaves the port unchanged.
			Match match = Regex.Match(Address, @"COM(\d+)", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

			if (match.Success)
			{
				m_Settings.CommPort = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
			}
		}

		public bool IsHomingDone
		{
			get { throw new NotSupportedException(); }
		}

		public void DoHoming()
		{
			throw new NotSupportedException();
		}

		public void Halt() 
		{
			throw new NotSupportedException();
		}

		private bool OpenDevice(int comPort)
		{
			// For example, port 3 gives "COM3".
			string name = string.Format("COM{0:##0}", comPort);

			lock (m_CommsLock)
			{
				m_Tls10.ComPort = name;
				m_Tls10.Connect();
			}

			return m_Tls10.IsConnected;
		}

		private void Initialise(bool ignoreErrors)
		{
			try
			{
				lock (m_CommsLock)
				{
					// set the home position
                    m_Tls10.HomeWavelength = m_Settings.LowLimitSwitch;

					m_Tls10.Initialise();

					//update the param property if the monochromator is homed
					if (m_Tls10.IsHomingDone)
					{
						Parameter param = m_Parameters[0];
						try
						{
							// The set point is being loaded from the device, so the changed
							// handler must not send it back and validation must skip the range
							// check; the finally clears the flag even if the read throws.
							m_bIgnoreSetPointChange = true;
							param.SetPoint = m_Tls10.GetWavelength();
						}
						finally
						{
							m_bIgnoreSetPointChange = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Tls10Device Initialise: {0}", e.Message);
				if (!ignoreErrors)
					throw;
			}
		}

		protected void StartTimer()
		{
			// Create the delegate that invokes methods for the timer.
			TimerCallback timerDelegate = new TimerCallback(this.TimerTick);

			// Create a timer that signals the delegate to invoke 
			// TimerTick almost immediately and then every 100ms
			m_commsTimer = new Timer(timerDelegate, null, 1, 100);
		}

		protected void StopTimer()
		{
			if (m_commsTimer != null)
			{
				m_commsTimer.Dispose();
				m_commsTimer = null;
			}
		}

		/// <summary>
		/// Ticks arrive on thread-pool threads every 100 ms and can overlap a slow one; TryEnter
		/// drops an overlapping tick instead of queueing it behind the lock.
		/// </summary>
		protected void TimerTick(object stateInfo)
		{
			if (Monitor.TryEnter(m_TimerLock))
			{
				try
				{
					MonochromatorStatus mono = GetStatus();

					// When were at the setpoint position for more than 3 ticks fire the 
					// setpoint reached event (to insure no overshoot has happend after reaching the desired distance). 
					// Otherwise reset the counter.
					bool hasSetPointBeenReached = false;

					Parameter param = m_Parameters[0];
					lock (param)
					{
						if (mono.Stopped && !param.IsAtSetPoint)
						{
							// Only a stopped reading while not yet at the set point counts. Since
							// the check is "> 3", four stopped ticks in a row are needed, roughly
							// 400 ms at the 100 ms period; any moving tick resets the count to
							// zero.
							Interlocked.Increment(ref m_nSetPointReachedCount);
							if (m_nSetPointReachedCount > 3)
							{
								param.SetPointHasNowBeenReached();
								hasSetPointBeenReached = true;
							}
						}
						else
						{
							Interlocked.Exchange(ref m_nSetPointReachedCount, 0);
						}
					}

					// Events are raised after the parameter lock is released, so handlers never
					// run while holding it.
					OnNewValues(EventArgs.Empty);

					if (hasSetPointBeenReached)
					{
						OnSetPointReached(EventArgs.Empty);
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("Monochromator TimerTick() exception: {0}", e.Message);
					Console.WriteLine("Monochromator TimerTick() Disconnecting");

					//pass on the exception
					OnDeviceErrorOccurred(e);

					//try and disconnect
					Disconnect();
				}
				finally
				{
					Monitor.Exit(m_TimerLock);
				}

				return;
			}
		}

		struct MonochromatorStatus 
		{	
			public double Wavelength;
			public bool Stopped;
		}

		private MonochromatorStatus GetStatus()
		{
			MonochromatorStatus mono;

			// Both values are read under one lock so no other command is sent between the two
			// reads.
			lock (m_CommsLock)
			{
				mono.Wavelength = m_Tls10.GetWavelength();
				mono.Stopped = m_Tls10.IsStopped;
			}

			return mono;
		}

		private void Param_ValidatingSetPoint(object sender, Parameter.ValidatingSetPointEventArgs e)
		{
			Parameter param = sender as Parameter;

			//cancel the event if the setpoint is out of bounds
			if (m_bIgnoreSetPointChange == false && (param != null))
			{
				e.Cancel = e.Value < param.Min || e.Value > param.Max; 
			}

			//we're setting the wavelength so reset the stopped count
			Interlocked.Exchange(ref m_nSetPointReachedCount, 0);
		}


		/// <summary>
		/// This event handler is called when we change a setpoint.
		/// </summary>
		private void Param_SetPointChanged(object sender, EventArgs e)
		{
			Parameter param = (Parameter)sender;

			if (!m_bIsConnected || m_bIgnoreSetPointChange == true)
			{
				// With no device to move, the set point is marked reached at once so nothing waits
				// for it.
				param.SetPointHasNowBeenReached();
				return;
			}

			
			try
			{
				lock (m_CommsLock)
				{
					//set the wavelength
					m_Tls10.SetWavelength(param.SetPoint);

					Interlocked.Exchange(ref m_nSetPointReachedCount, 0);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Tls10Device SetPointChanged: {0}", ex.Message);
				// The device is reinitialised with errors ignored, so the original exception is
				// the one rethrown.
				Initialise(true);
				throw;
			}
		}

		/// <summary>
		/// Called when something has changed in the Settings object.
		/// </summary>
		private void Settings_SettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!m_bIsConnected)
				return;

			try
			{
				lock (m_CommsLock)
				{
					switch(e.PropertyName)
					{
						// LowLimitSwitch changed
						case "LowLimitSwitch" : 
						{
							m_Tls10.HomeWavelength = m_Settings.LowLimitSwitch;
							break;
						}
					}				
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Tls10Device SettingChanged: {0}", ex.Message);
				Initialise(true);
				throw;
			}
		}

		
		public event EventHandler<DeviceErrorEventArgs> DeviceErrorOccurred;
		private void OnDeviceErrorOccurred(DeviceErrorEventArgs e)
		{
			if (DeviceErrorOccurred != null)
				DeviceErrorOccurred(this, e);
		}

		private void OnDeviceErrorOccurred(Exception ex)
		{
			OnDeviceErrorOccurred(new DeviceErrorEventArgs(ex));
		}
	}
}
