using System;

#pragma warning disable 1591		// Missing XML comment for publicly visible type or member <Member>

namespace VersaSTATControl
{
    /// <summary>
    /// AC calibration of one impedance point for the PMC-1000, PMC-500, PMC-500/LO, PMC-500/HI and P3KADXCH1.
    /// No file gives its correction tables, so Magnitude and Phase pass the values through,
    /// as CalibrateV3V42A does outside its tables.
    /// </summary>
    class CalibratePMC1000
    {
        protected double m_dMagnitude;
        protected double m_dPhase;
        protected double m_dFrequency;
        protected int m_iIRange;
        protected uint m_uiStatus;

        public CalibratePMC1000(double dMagnitude, double dPhase, double dFrequency, int iIRange, uint uiStatus)
        {
            m_dMagnitude = dMagnitude;
            m_dPhase = dPhase;
            m_dFrequency = dFrequency;
            m_iIRange = iIRange;
            m_uiStatus = uiStatus;
        }

        public double Magnitude
        {
            get
            {
                return (m_dMagnitude);
            }
        }

        public double Phase
        {
            get
            {
                return (m_dPhase);
            }
        }

        public double Real
        {
            get
            {
                return (Magnitude * Math.Cos(Phase / 57.295779));
            }
        }

        public double Imaginary
        {
            get
            {
                return (Magnitude * Math.Sin(Phase / 57.295779));
            }
        }
    }
}
