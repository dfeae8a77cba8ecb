using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace VersaSTATControl
{
	/// <summary>
	/// Class that contains properties and methods for directly controlling and monitoring the instrument in "immediate" mode
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Immediate : System.Windows.Forms.UserControl, IImmediate
	{
		private System.ComponentModel.Container components = null;
		private Instrument m_Instrument;
		private double m_dMeasuredE;
		private double m_dMeasuredI;
		private int m_iStatus;

		/// <summary>
		/// Constructor
		/// </summary>
		public Immediate()
		{
			// Instances are created only through the Instrument-taking constructor, so every
			// command has an instrument to go to.
			throw new NotSupportedException("Immediate objects cannot be directly created. They are a property of the Instrument object.");
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Inst">The Instrument</param>
		public Immediate(Instrument Inst)
		{
			InitializeComponent();
			
			m_Instrument = Inst;
	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	
		/// <summary> 
		/// Turn on the cell power 
		/// </summary> 
		public void SetCellOn()
		{
			m_Instrument.SendDirectCommand("CELL ON");
		}

		/// <summary> 
		/// Turn off the cell power 
		/// </summary> 
		public void SetCellOff()
		{
			m_Instrument.SendDirectCommand("CELL OFF");
		}
		/// <summary> 
		/// Configures the instrument to use an external electrochemical cell 
		/// </summary> 
		public void SetCellExternal()
		{
			m_Instrument.SendDirectCommand("CPTH EXT");
		}

		/// <summary> 
		/// Configures the instrument to use the internal dummy cell 
		/// </summary> 
		public void SetCellInternal()
		{
			m_Instrument.SendDirectCommand("CPTH DUMMY");
		}
		/// <summary> 
		/// Configures instrument in potentiostat mode 
		/// </summary> 
		public void SetModePotentiostat()
		{
			m_Instrument.SendDirectCommand("MODE PSTAT");
		}
		/// <summary> 
		/// Configures instrument in galvanostat mode (receive from potentiostat) 
		/// </summary> 
		public void SetModeGalvanostat()
		{
			// Models whose name contains "100" silently stay in their current mode.
			if(!m_Instrument.GetModel().Contains("100"))
			{
				m_Instrument.SendDirectCommand("MODE GSTAT");
			}
		}
		/// <summary> 
		/// Set current range to 200A (high power module only) 
		/// </summary> 
		public void SetIRange_200A()
		{
			m_Instrument.SendDirectCommand("IRNG 200A");
		}

		/// <summary> 
		/// Set current range to 20A (high power module only) 
		/// </summary> 
		public void SetIRange_20A()
		{
			m_Instrument.SendDirectCommand("IRNG 20A");
		}

		/// <summary> 
		/// Set current range to 2A (high power module only) 
		/// </summary> 
		public void SetIRange_2A()
		{
			m_Instrument.SendDirectCommand("IRNG 2A");
		}

		/// <summary> 
		/// Set current range to 200mA 
		/// </summary> 
		public void SetIRange_200mA()
		{
			m_Instrument.SendDirectCommand("IRNG 200MA");
		}

		/// <summary> 
		/// Set current range to 20mA 
		/// </summary> 
		public void SetIRange_20mA()
		{
			m_Instrument.SendDirectCommand("IRNG 20MA");
		}

		/// <summary> 
		/// Set current range to 2mA 
		/// </summary> 
		public void SetIRange_2mA()
		{
			m_Instrument.SendDirectCommand("IRNG 2MA");
		}

		/// <summary> 
		/// Set current range to 200uA 
		/// </summary> 
		public void SetIRange_200uA()
		{
			m_Instrument.SendDirectCommand("IRNG 200UA");
		}

		/// <summary> 
		/// Set current range to 20uA 
		/// </summary> 
		public void SetIRange_20uA()
		{
			m_Instrument.SendDirectCommand("IRNG 20UA");
		}

		/// <summary> 
		/// Set current range to 2uA 
		/// </summary> 
		public void SetIRange_2uA()
		{
			m_Instrument.SendDirectCommand("IRNG 2UA");
		}

		/// <summary> 
		/// Set current range to 200nA 
		/// </summary> 
		public void SetIRange_200nA()
		{
			m_Instrument.SendDirectCommand("IRNG 200NA");
		}

		/// <summary> 
		/// Set current range to 20nA 
		/// </summary> 
		public void SetIRange_20nA()
		{
			// Without the V4 or Floating option, this request selects 200nA instead.
			if(m_Instrument.GetOptions().Contains("V4") || m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("IRNG 20NA");
			}
			else {
				m_Instrument.SendDirectCommand("IRNG 200NA");
			}
		}

		/// <summary> 
		/// Set current range to 4nA 
		/// </summary> 
		public void SetIRange_4nA()
		{
			// Without the V4 or Floating option, this request selects 200nA instead.
			if(m_Instrument.GetOptions().Contains("V4") || m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("IRNG 4NA");
			}
			else
			{
				m_Instrument.SendDirectCommand("IRNG 200NA");
			}
		}

		/// <summary> 
		/// Set current range to 2nA 
		/// </summary> 
		public void SetIRange_2nA()
		{
			m_Instrument.SendDirectCommand("IRNG 2NA");
		}
		/// <summary> 
		/// Set current range to 200pA 
		/// </summary> 
		public void SetIRange_200pA()
		{
			m_Instrument.SendDirectCommand("IRNG 200PA");
		}

		/// <summary> 
		/// Set current range to 20pA 
		/// </summary> 
		public void SetIRange_20pA()
		{
			m_Instrument.SendDirectCommand("IRNG 20PA");
		}

		/// <summary> 
		/// Set current range to 4pA 
		/// </summary> 
		public void SetIRange_4pA()
		{
			m_Instrument.SendDirectCommand("IRNG 4PA");
		}
		/// <summary> 
		/// Set current range to 400fA 
		/// </summary> 
		public void SetIRange_400fA()
		{
			m_Instrument.SendDirectCommand("IRNG 400FA");
		}

		/// <summary> 
		/// Set current range to 80fA 
		/// </summary> 
		public void SetIRange_80fA()
		{
			m_Instrument.SendDirectCommand("IRNG 80FA");
		}
		/// <summary> 
		/// Set the instrument to control the applied potential using a direct DC 
		/// voltage command. This sets the instrument to "potentiostat" mode
		/// </summary> 
		/// <param name="fVoltage">Applied voltage (range -10 V to + 10 V)</param>
		public void SetDCPotential(float fVoltage)
		{
			// Values outside ±10 V are dropped silently. Otherwise potentiostat mode is re-sent
			// before every potential.
			if(fVoltage >= -10.0 && fVoltage <= 10.0)
			{
				m_Instrument.SendDirectCommand("MODE PSTAT");
				// Invariant culture keeps '.' as the decimal separator inside the ~-delimited
				// argument on any locale.
				m_Instrument.SendDirectCommand("CPDR ~" + fVoltage.ToString(CultureInfo.InvariantCulture) + "~");

			}
		}

		/// <summary>
		/// Picks a range from the magnitude of fCurrent and returns its code: 0 for 200A, then one
		/// lower per decade, so 0.05 A gives 200mA and -3. A threshold value itself falls to the
		/// next lower range, so 0.2 A gives 200mA rather than 2A.
		/// </summary>
		private int SetCurrentRange(float fCurrent)
		{
			int retVal = -9;
			// Reads the status cached by the last UpdateStatus, not the live instrument. With the
			// booster flag set, the range is always 2mA, whatever the current.
			if (GetBoosterEnabled() == true)
			{
				m_Instrument.Immediate.SetIRange_2mA();
				retVal = -5;
			}
			else
			{
				double dCur = Math.Abs((double)fCurrent);
				if (dCur > 20)
				{
					m_Instrument.Immediate.SetIRange_200A();
					retVal = 0;
				}
				else if (dCur > 2)
				{
					m_Instrument.Immediate.SetIRange_20A();
					retVal = -1;
				}
				else if (dCur > 0.2)
				{
					m_Instrument.Immediate.SetIRange_2A();
					retVal = -2;
				}
				else if (dCur > 0.02)
				{
					m_Instrument.Immediate.SetIRange_200mA();
					retVal = -3;
				}
				else if (dCur > 0.002)
				{
					m_Instrument.Immediate.SetIRange_20mA();
					retVal = -4;
				}
				else if (dCur > 0.0002)
				{
					m_Instrument.Immediate.SetIRange_2mA();
					retVal = -5;

				}
				else if (dCur > 0.00002)
				{
					m_Instrument.Immediate.SetIRange_200uA();
					retVal = -6;
				}
				else if (dCur > 0.000002)
				{
					m_Instrument.Immediate.SetIRange_20uA();
					retVal = -7;
				}
				else if (dCur > 0.0000002)
				{
					m_Instrument.Immediate.SetIRange_2uA();
					retVal = -8;
				}

				else if (dCur > 0.00000002)
				{
					m_Instrument.Immediate.SetIRange_200nA();
					retVal = -9;
				}
				else
				{
					// Below 20 nA, the V4 option without the low-current interface allows only
					// 20nA and 4nA. Currents below either ladder, including zero, fall back to
					// 200nA and code -9.
					if (m_Instrument.GetIsLowCurrentInterfacePresent() == false && m_Instrument.GetOptions().Contains("V4"))
					{
						if (dCur > 0.000000002)
						{
							m_Instrument.Immediate.SetIRange_20nA();
							retVal = -10;
						}

						else if (dCur > 0.0000000002)
						{
							m_Instrument.Immediate.SetIRange_4nA();
							retVal = -11;

						}
						else
						{
							m_Instrument.Immediate.SetIRange_200nA();
							retVal = -9;
						}

					}
					else
					{
						if (dCur > 0.000000002)
						{
							m_Instrument.Immediate.SetIRange_20nA();
							retVal = -10;
						}

						else if (dCur > 0.0000000002)
						{
							m_Instrument.Immediate.SetIRange_2nA();
							retVal = -11;

						}
						else if (dCur > 0.00000000002)
						{
							m_Instrument.Immediate.SetIRange_200pA();
							retVal = -12;
						}

						else if (dCur > 0.000000000002)
						{
							m_Instrument.Immediate.SetIRange_20pA();
							retVal = -13;

						}
						else if (dCur > 0.0000000000004)
						{
							m_Instrument.Immediate.SetIRange_4pA();
							retVal = -14;
						}
						else
						{
							m_Instrument.Immediate.SetIRange_200nA();
							retVal = -9;
						}

					}
				}

			}


			return retVal;
		}

		/// <summary> 
		/// Set the instrument to control the applied current using a direct DC current command. 
		/// This sets the instrument to "galvanostat" mode and selects the appropriate current 
		/// range to automatically include the desired current
		/// </summary> 
		/// <param name="fCurrent">The desired current</param>
		public void SetDCCurrent(float fCurrent)
		{
			// Models whose name contains "100" ignore this call, and so do magnitudes above 2 A.
			// Nothing is sent and no error is raised.
			if(m_Instrument.GetModel().Contains("100") == false)
			{
				float fDAC = 0.0f;
				if(Math.Abs(fCurrent) >= 0.0 && Math.Abs(fCurrent) <= 2.0)
				{
					// Galvanostat mode is sent before the range and the CPOT value, so the value
					// is applied in the range just chosen.
					m_Instrument.SendDirectCommand("MODE GSTAT");

					int iRange = SetCurrentRange(fCurrent);

					// The DAC value is current × 5 × 10^-(code+2). For 0.05 A on code -3 that is
					// 0.05 × 50 = 2.5, and 0.2 A on 200mA gives 10, the top of the range.
					switch(iRange)
					{
						case 0:
						case 100:
							//resistor value
							fDAC = fCurrent*5f/100f;
							break;
						case -1:
							fDAC = (fCurrent * 5.0f) / 10.0f;
							break;
						case -2:
							fDAC = fCurrent*5f;
							break;
						case -3:
							fDAC = fCurrent*5f*10f;
							break;
						case -4:
							fDAC = fCurrent*5f*100f;
							break;
						case -5:
							fDAC = fCurrent * 5f * 1000f;
							break;
						case -6:
							fDAC = fCurrent*5f*10000f;
							break;
						case -7:
							fDAC = fCurrent*5f*100000f;
							break;
						case -8:
							fDAC = fCurrent*5f*1000000f;
							break;
						case -9:
							fDAC = fCurrent*5f*10000000f;
							break;
						// Without the low-current interface, codes -10 and -11 use the 200nA scale
						// factor.
						case -10:
							if(m_Instrument.GetIsLowCurrentInterfacePresent())
							{
								fDAC = fCurrent*5f*100000000f;
							}
							else
							{
								fDAC = fCurrent*5f*10000000f;
							}

							break;
						case -11:
							if(m_Instrument.GetIsLowCurrentInterfacePresent())
							{
								fDAC = fCurrent*5f*1000000000f;
							}
							else
							{
								fDAC = fCurrent*5f*10000000f;
							}

							break;
						case -12:
							fDAC = fCurrent*5f*10000000000f;
							break;
						case -13:
							fDAC = fCurrent*5f*100000000000f;
							break;
						case -14:
							// This range scales by 4 × 10^12, not a power of ten.
							fDAC = fCurrent*5f*4000000000000f;
							break;
					}

					m_Instrument.SendDirectCommand("CPOT ~" + fDAC.ToString(CultureInfo.InvariantCulture) + "~");

				}
			}
		}

		/// <summary> 
		/// Set the AC frequency 
		/// </summary> 
		/// <param name="fFrequency">AC frequency (range 1$uhz to 1000 kHz)</param>
		public void SetACFrequency(float fFrequency)
		{
			// Frequencies outside 1 µHz to 1 MHz are dropped silently.
			if(fFrequency >= 0.000001 && fFrequency <= 1000000.0)
			{
				m_Instrument.SendDirectCommand("SFRQ~" + fFrequency.ToString(CultureInfo.InvariantCulture) + "~");
			}
		}

		/// <summary> 
		/// Set the AC amplitude for direct control 
		/// </summary> 
		/// <param name="fRMSAmplitude">AC amplitude (range 0.0 to 1.0 Volts RMS)</param>
		public void SetACAmplitude(float fRMSAmplitude)
		{
			//Max value of ac amplitude depends on the instrument, region, etc
			if(fRMSAmplitude >= 0.0 && fRMSAmplitude <= 1.0)
			{
				m_Instrument.SendDirectCommand("SRDC ~" + fRMSAmplitude.ToString(CultureInfo.InvariantCulture) + "~");
			}
		}

		/// <summary> 
		/// Enable AC on top of applied DC signal (normal EIS operation) 
		/// </summary> 
		public void SetACWaveformOn()
		{
			m_Instrument.SendDirectCommand("EDSS ~1~");
		}

		/// <summary> 
		/// Turn off AC signal 
		/// </summary> 
		public void SetACWaveformOff()
		{
			// Also zeroes the amplitude, so SetACAmplitude must be called again after turning the
			// waveform back on.
			m_Instrument.SendDirectCommand("EDSS ~0~");
			m_Instrument.SendDirectCommand("SRDC ~0~");
		}

		/// <summary> 
		/// Send a command string exactly as it appears in section 2 of the user guide applicable to your model
		/// </summary> 
		public string SendCommand(string strCommand)
		{
			// Commands are uppercased before sending, so any lowercase text in the command is
			// lost. A null command throws.
			return m_Instrument.SendDirectCommand(strCommand.ToUpper());
		}

		/// <summary> 
		/// Query the instrument to get the current measured (E) , measured (I), and status parameters 
		/// The results are then accessible by calling the corresponding GetE(), GetI(), GetOverload() 
		/// </summary> 
		public void UpdateStatus()
		{
			// On a closed instrument nothing is queried, and the getters keep returning the
			// previous values.
			if(m_Instrument.IsOpen())
			{
				string strResponse;
				strResponse = m_Instrument.SendDirectCommand("GETS");

				//split out the measured Voltage and Current
				string[] splitString = strResponse.Split('~');

				// The reply must split into exactly three ~-separated fields: E, I, status. Any
				// other count throws, and non-numeric fields throw from Convert.
				if(splitString.Length == 3)
				{
					m_dMeasuredE = Convert.ToDouble(splitString[0], CultureInfo.InvariantCulture);
					m_dMeasuredI = Convert.ToDouble(splitString[1], CultureInfo.InvariantCulture);
					m_iStatus = Convert.ToInt32(splitString[2]);

				}
				else
				{
					throw new FormatException("UpdateStatus - unexpected reply: " + strResponse);
				}

			}

		}

		/// <summary> 
		/// Returns the measured voltage 
		/// </summary> 
		public double GetE()
		{
			return m_dMeasuredE;
		}

		/// <summary> 
		/// Returns the measured Current 
		/// </summary> 
		public double GetI()
		{
			return m_dMeasuredI;
		}

		/// <summary> 
		/// Returns the overload status
		/// </summary> 
		public int GetOverload()
		{
			// Returns 0 for normal, 1 for compliance and 2 for overload. Overload wins when both
			// flags are set. Like the other getters, it reflects only the last UpdateStatus.
			int iRetVal = 0;
			int iFlags = m_iStatus;
			if((iFlags & 0x0010000) != 0 || (iFlags & 0x0020000) != 0 || (iFlags & 0x0080000) != 0)
			{
				//overload condition
				iRetVal = 2;
			}
			else if((iFlags & 0x0040000) != 0)
			{
				//compliance condition
				iRetVal = 1;
			}

			return iRetVal;
		}

		/// <summary>
		/// True when status bit 0x0400000 is set in the cached status. SetCurrentRange then forces
		/// the 2mA range.
		/// </summary>
		public bool GetBoosterEnabled()
		{
			if((m_iStatus & 0x0400000) != 0)
			{
				//High power mode
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reflects the cached status bit 0x0200000, not the live cell state, until the next
		/// UpdateStatus.
		/// </summary>
		public bool GetCellEnabled()
		{
			if((m_iStatus & 0x0200000) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary> 
		/// Returns the selected current range 
		/// </summary> 
		public string GetIRange()
		{
			string strRet = "";
			// The range index is the low 4 bits of status (0–15). Bits 6–7 shift it by 1 when 2,
			// or by 2 when 3. For example, status 0x85 gives 5 + 1 = 6, which is "200uA".
			int iRange = (m_iStatus & 0x0F);

			int idRange = (m_iStatus & 0x00C0) >> 6;
			if (idRange == 2) //High Resolution, the 2A range will be hid, so, we need to offset 1 to get the right value for mapping.
			{
				iRange = iRange + 1;
			}
            if (idRange == 3)
            {
                iRange = iRange + 2;
            }
                    // An index with no case, such as 15 shifted by 2, returns an empty string.
                    switch (iRange)
					{
						case 00:
							strRet = "200A";
							break;
						case 01:
							strRet = "20A";
							break;
						case 02:
							strRet = "2A";
							break;
						case 03:
							strRet = "200mA";
							break;
						case 04:
							strRet = "20mA";
							break;
						case 05:
							strRet = "2mA";
							break;
						case 06:
							strRet = "200uA";
							break;
						case 07:
							strRet = "20uA";
							break;
						case 08:
							strRet = "2uA";
							break;
						case 09:
							strRet = "200nA";
							break;
						case 10:
							strRet = "20nA";
							break;
						// Index 11 reads as 2nA only when the low-current interface is present,
						// otherwise as 4nA.
						case 11:
							if(m_Instrument.GetIsLowCurrentInterfacePresent())
							{
								strRet = "2nA";
							}
							else
							{
								strRet = "4nA";
							}
							break;
						case 12:
							strRet = "200pA";
							break;
						case 13:
							strRet = "20pA";
							break;
						case 14:
							strRet = "4pA";
							break;
						case 15:
							strRet = "400fA";
							break;
						case 16:
							strRet = "80fA";
							break;
					}
			return strRet;

		}

		public void SetIsolationModeOn()
		{
			// This and the notch and filter setters below send nothing unless the options include
			// "Floating".
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("FLTM ON");
			}
		}

		public void SetIsolationModeOff()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("FLTM OFF");
			}
		}
		public void SetACNotchFilter_None()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("NOTCH BYPASS");
			}

		}

		public void SetACE2NotchFilter_None()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("E2NOTCH BYPASS");
			}
		}

		public void SetACNotchFilter_50Hz()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("NOTCH 50HZ");
			}
		}

		public void SetACE2NotchFilter_50Hz()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("E2NOTCH 50HZ");
			}
		}

		public void SetACNotchFilter_60Hz()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("NOTCH 60HZ");
			}
		}

		public void SetACE2NotchFilter_60Hz()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("E2NOTCH 60HZ");
			}
		}

		public void SetACFilters_Normal()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("EISF NORMAL");
			}
		}

		public void SetACFilters_Aggressive()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("EISF 1");
			}
		}

		public void SetACFilters_MoreAgressive()
		{
			if(m_Instrument.GetOptions().Contains("Floating"))
			{
				m_Instrument.SendDirectCommand("EISF 2");
			}
		}

		public void SetAutoIRangeOn()
		{
			m_Instrument.SendDirectCommand("AUTOIR ENABLE");
		}

		public void SetAutoIRangeOff()
		{
			m_Instrument.SendDirectCommand("AUTOIR DISABLE");
		}

	}

}
