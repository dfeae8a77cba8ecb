using System;
using System.Globalization;


namespace VersaSTATControl
{
	/// <summary>
	/// DC gain calibration of a potential channel (E1 or E2), read from a string in the layout of the AC calibrations:
	/// [Date=..][DataFormatType=..][CalibrationTechniqueType=..][Gain=g0,g1][Offset=o0,o1]
	/// Index 0 holds the values for status bit 0x20000 clear, index 1 for it set.
	/// </summary>
	internal class DCGainCalibrationTechniqueType2
	{
		protected double[] m_dGain;
		protected double[] m_dOffset;

		public DCGainCalibrationTechniqueType2(ref string _CalDataStr)
		{
			ParseCalibrationDataString(ref _CalDataStr);
		}

		/// <summary>
		/// Needs at least five "][" fields, or IndexOutOfRangeException is thrown. The first three
		/// are not read, and field 4 is cut from its last ']' to the end.
		/// </summary>
		protected void ParseCalibrationDataString(ref string _CalDataStr)
		{
			string[] pszToken = _CalDataStr.Split(new string[] { "][" }, StringSplitOptions.None);

			// pszToken[0..2]: Date, DataFormatType, CalibrationTechniqueType
			pszToken[4] = pszToken[4].Remove(pszToken[4].LastIndexOf(']'));

			m_dGain = ParseValues(pszToken[3]);
			m_dOffset = ParseValues(pszToken[4]);
		}

		/// <summary>
		/// Parses the text after the first '=' as comma-separated invariant-culture numbers, so
		/// "Gain=1.002,0.998" gives {1.002, 0.998}. A bad number throws FormatException.
		/// </summary>
		private static double[] ParseValues(string strToken)
		{
			return Array.ConvertAll(strToken.Remove(0, strToken.IndexOf('=') + 1).Split(','),
				s => double.Parse(s, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Returns dPotential * gain + offset, with the gain and offset of the flag's state.
		/// </summary>
		/// <param name="dPotential">measured potential (V)</param>
		/// <param name="bStatus0x20000">status bit 0x20000 of the data point, as VersaSTATData.ADCToE passes it</param>
		public double GetAdjustedVoltage(double dPotential, bool bStatus0x20000)
		{
			int i = bStatus0x20000 ? 1 : 0;
			return dPotential * m_dGain[i] + m_dOffset[i];
		}
	}
}
