using System;

#pragma warning disable 1591		// Missing XML comment for publicly visible type or member <Member>

namespace VersaSTATControl
{
    /// <summary>
    /// AC calibration of one impedance point for the PMC-1000, PMC-500, PMC-500/LO, PMC-500/HI and P3KADXCH1.
    /// No file gives its correction tables, so Magnitude and Phase pass the values through,
    /// as CalibrateLCI does.
    /// </summary>
    class CalibratePMC1000 : CalibrateLCI
    {
        public CalibratePMC1000(double dMagnitude, double dPhase, double dFrequency, int iIRange, uint uiStatus)
            : base(dMagnitude, dPhase, dFrequency, iIRange, uiStatus)
        {
        }
    }
}
