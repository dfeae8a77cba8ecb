using System;

#pragma warning disable 1591		// Missing XML comment for publicly visible type or member <Member>

namespace VersaSTATControl
{
    /// <summary>
    /// AC calibration of one impedance point for the PARSTAT4000, PARSTAT4000Plus and PARSTAT4000A.
    /// No file gives its correction tables, so Magnitude and Phase pass the values through,
    /// as CalibrateLCI does.
    /// </summary>
    class Calibrate4000HF : CalibrateLCI
    {
        public Calibrate4000HF(double dMagnitude, double dPhase, double dFrequency, int iIRange, uint uiStatus)
            : base(dMagnitude, dPhase, dFrequency, iIRange, uiStatus)
        {
        }
    }
}
