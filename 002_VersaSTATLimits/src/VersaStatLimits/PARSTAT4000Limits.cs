/*
 * Sets the PARSTAT4000 name, applied-current limits and current ranges on the shared Limits fields
 * in its constructor, and overrides fixed property values. Each array property builds a fresh
 * array on every get, so a caller can change the result without affecting later calls.
 */
using System;

namespace VersaStatLimits
{
	public class PARSTAT4000Limits:Limits
	{
		#region Constructor

		public PARSTAT4000Limits()
		{
			m_strName="PARSTAT4000";
			MinAppliedCurrent=-4.0;
			MaxAppliedCurrent= 4.0;
			CurrentRanges=new string[]{"Auto", "20A", "2A", "200mA","20mA","2mA","200uA","20uA","2uA","200nA","20nA","2nA","200pA","40pA"};
			// CurrentRangeValues has no entry for Auto, so its index i matches CurrentRanges index
			// i+1: value 0 is 20 for "20A", and the last value, 4E-11, is for "40pA".
			CurrentRangeValues=new double[]{20,2.0,0.2,0.02,2E-3,2E-4,2E-5,2E-6,2E-7,2E-8,2E-9,2E-10,4E-11};
		}

		#endregion
		
		#region Properties

		public override double MinStepWidth
		{
			get
			{
				return 1E-6;//us
			}
		}

		public override string[] Electrometer
		{
			get
			{
				return new string[]{"Single Ended","Differential"};
			}
		}

		public override string[] Filters
		{
			get
			{
				return new string[]{"Auto","None","200kHz","50kHz","10kHz","1kHz","100Hz","10Hz","1Hz"};
			}
		}

		public override string[] BandwidthLimits
		{
			get
			{
				return new string[]{"Auto","High Stability","High Speed","100kHz","10kHz","1kHz","100Hz"};
			}
		}
		
		/// <summary>
		/// Uses the same names as CurrentRanges but stops at 2nA, dropping the three lowest ranges.
		/// </summary>
		public override string[] EISCurrentRanges
		{
			get
			{
				return new string[]{"Auto", "20A", "2A", "200mA","20mA","2mA","200uA","20uA","2uA","200nA","20nA","2nA"};
			}
		}


		public override double MaxFrequency
		{
			get
			{
				return 5E6;
			}
		}

		public override double MinACRMSVolts
		{
			get
			{
				return 0.05;
			}
		}
		

		#endregion
	
	}
}
