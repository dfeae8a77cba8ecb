namespace VersaSTATControl
{
	using System;

	/// <summary>
	/// One decoded data point (DC or AC) as VersaSTATData.ProcessNewData(ArrayList) takes it.
	/// </summary>
	public class CoreVersaSTATData
	{
		/// <summary>
		/// These values are taken as already converted: ProcessNewData(ArrayList) stores them as
		/// given, with no ADC conversion or polarity multiplier, and works out charge and cycle
		/// number itself.
		/// </summary>
		public UInt32	m_uiSegment;
		public UInt32	m_uiPoint;
		public float	m_fEValue;			// potential (V)
		public float	m_fIValue;			// current (A)
		public float	m_fAuxValue;
		public double	m_dETValue;			// elapsed time (s)
		public short	m_sRange;			// current range index
		public float	m_fEControl;
		public UInt32	m_uiStatus;			// status word
		public UInt32	m_uiActionId;		// VersaStatCommonDefinitions.ACTIONID value
		public float	m_fFrequency;		// AC frequency (Hz)
		public float	m_fEreal;
		public float	m_fEimag;
		public float	m_fIreal;
		public float	m_fIimag;
		public float	m_fZreal;
		public float	m_fZimag;
		public UInt16	m_usStatus2;		// status word of E2
		public float	m_fE2Value;
		public float	m_fE2real;
		public float	m_fE2imag;
		public float	m_fZ2real;
		public float	m_fZ2imag;
		public float	m_fACAmplitude;
	}
}
