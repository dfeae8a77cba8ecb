/*
 * Corrects a measured impedance magnitude and phase using polynomial calibration curves that are
 * parsed from a single calibration text string. The constructor parses that string into per-range,
 * per-amplitude and per-gain tables of coefficient strings. SetParameters then stores one raw
 * measurement: magnitude, phase, frequency, current range index, status word and amplitude. The
 * Magnitude, Phase, Real and Imaginary getters build NMath polynomials from the tables on every
 * read and apply them to that measurement. GetCalIndex picks which frequency band's polynomial to
 * use.
 */
using System;
using CenterSpace.NMath.Core;
using CenterSpace.NMath.Analysis;
using System.Globalization;


namespace VersaSTATControl
{
	/// <summary>
	/// Holds the parsed calibration tables and the last measurement passed to SetParameters. Every
	/// correction is computed on demand from these fields, so nothing is cached between reads.
	/// </summary>
	internal class PStatACCalibrationTechniqueType2
	{
		/// <summary>
		/// Set once in the constructor. It gates the Range2_5VE correction in both Magnitude and
		/// Phase.
		/// </summary>
		protected bool m_IsPARSTAT4000Family;
		/// <summary>
		/// Raw measured magnitude. Magnitude multiplies correction factors onto it and falls back
		/// to it when any step throws.
		/// </summary>
		protected double m_dMagnitude; 
		/// <summary>
		/// Raw measured phase in degrees, as implied by the 57.295779 divisor in Real and
		/// Imaginary. Phase adds correction offsets to it.
		/// </summary>
		protected double m_dPhase;
		/// <summary>
		/// Measurement frequency. GetCalIndex uses it to choose the band, and each selected
		/// polynomial is evaluated at it. Gain corrections apply only above 10000.
		/// </summary>
		protected double m_dFrequency;
		/// <summary>
		/// Current range index. Values 0 to 11 select a base table from 200A down to 2nA; any other
		/// value skips the base correction.
		/// </summary>
		protected int m_iIRange;
		protected UInt32 m_uiStatus;
		/// <summary>
		/// Excitation amplitude. Values below 0.05 select the _10mV tables; anything else,
		/// including exactly 0.05, selects the _100mV tables.
		/// </summary>
		protected double m_dAmplitude;

        /// <summary>
        /// Base tables, one pair per current range and amplitude. Each array element is a bracketed
        /// coefficient list for one frequency band, indexed by GetCalIndex (0 to 16), so a fully
        /// parsed table needs 17 entries. The two-entry defaults are replaced by
        /// ParseCalibrationDataString during construction.
        /// </summary>
        public string[] Magnitude_200A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200A_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200A_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20A_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20A_100mV = { "[ 0 ]", "[ 0 ]" };

        public string[] Magnitude_2A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2A_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2A_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2A_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200mA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200mA_100mV = { "[ 0 ]", "[ 0 ]" };

        public string[] Magnitude_20mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20mA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20mA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2mA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2mA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2mA_100mV = { "[ 0 ]", "[ 0 ]" };

        public string[] Magnitude_200uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200uA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200uA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20uA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20uA_100mV = { "[ 0 ]", "[ 0 ]" };

        public string[] Magnitude_2uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2uA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2uA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2uA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200nA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200nA_100mV = { "[ 0 ]", "[ 0 ]" };

        public string[] Magnitude_20nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20nA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20nA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2nA_10mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2nA_100mV = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2nA_100mV = { "[ 0 ]", "[ 0 ]" };

        /// <summary>
        /// Gain correction tables for the E gain codes 1, 2 and 3 in status bits 4-5. They are read
        /// only for frequencies above 10000, where GetCalIndex returns 0 to 6.
        /// </summary>
        public string[] x5EGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x5EGainPhase = { "[ 0 ]", "[ 0 ]" };
        public string[] x10EGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x10EGainPhase = { "[ 0 ]", "[ 0 ]" };
        public string[] x50EGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x50EGainPhase = { "[ 0 ]", "[ 0 ]" };

        /// <summary>
        /// Correction applied for the PARSTAT4000 family when status bit 15 is clear and the
        /// frequency is above 10000.
        /// </summary>
        public string[] Range2_5VEMag = { "[ 0 ]", "[ 0 ]" };
        public string[] Range2_5VEPhase = { "[ 0 ]", "[ 0 ]" };
		
		public string[] x5IGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x5IGainPhase = { "[ 0 ]", "[ 0 ]" };
		public string[] x10IGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x10IGainPhase = { "[ 0 ]", "[ 0 ]" };
        public string[] x50IGainMag = { "[ 0 ]", "[ 0 ]" };
        public string[] x50IGainPhase = { "[ 0 ]", "[ 0 ]" };

		/// <summary>
		/// Header values taken from tokens 0 to 2 of the calibration string: the text after the
		/// first '=' in each. CalibrationTechniqueType and DataFormatType are stored but not
		/// checked here.
		/// </summary>
		public string m_CalDataStr = "";
		public string Date  = "";
		public string DataFormatType  = "";
		public string CalibrationTechniqueType  = "";


		/// <summary>
		/// Parses first and sets the family flag second. A malformed string throws out of the
		/// constructor, because parsing has no try/catch.
		/// </summary>
		public PStatACCalibrationTechniqueType2(ref string _CalDataStr, bool _IsPARSTAT4000Family)
		{
			
			ParseCalibrationDataString(ref _CalDataStr);
			m_IsPARSTAT4000Family = _IsPARSTAT4000Family;
		}

        /// <summary>
        /// Stores one measurement for the getters to correct. It must be called before reading
        /// Magnitude, Phase, Real or Imaginary. Otherwise all fields are zero: amplitude 0 picks
        /// the _10mV tables, range 0 picks 200A, frequency 0 falls to band 16, and the result is 0.
        /// </summary>
        public void SetParameters(double dMagnitude, double dPhase, double dFrequency, int iRange, UInt32 uiStatus, double dAmplitude)
        {
            m_dMagnitude = dMagnitude;
            m_dPhase = dPhase;
            m_dFrequency = dFrequency;
            m_iIRange = iRange;
            m_uiStatus = uiStatus;
            m_dAmplitude = dAmplitude;
        }

	
        /// <summary>
        /// Splits the whole string on "][" into exactly positional tokens. Index 0 to 2 are header
        /// fields and 3 to 64 are the 62 tables in the fixed order of the field declarations, so
        /// the string must yield at least 65 tokens. Reordering the assignments below would
        /// silently swap calibration tables.
        /// </summary>
        public void ParseCalibrationDataString(ref string _CalDataStr)
        {
            m_CalDataStr = _CalDataStr;
            // Splitting on "][" consumes the closing bracket of one entry and the opening bracket
            // of the next. This leaves only the first token's leading '[' and the last token's
            // trailing ']' to strip by hand.
            string[] pszToken = m_CalDataStr.Split(new string[] { "][" }, StringSplitOptions.None);

            // Drops the single leading character, expected to be the opening '[' of the whole
            // string.
            pszToken[0] = pszToken[0].Remove(0, 1);
            // Cuts token 64 at its last ']' and drops everything from there on. If token 64 has no
            // ']', LastIndexOf returns -1 and Remove throws, which escapes to the constructor.
            pszToken[64] = pszToken[64].Remove(pszToken[64].LastIndexOf(']'));

            // IndexOf('=') + 1 gives the start of the value. If a header token has no '=', the
            // result is 0, Remove(0, 0) removes nothing, and the whole token becomes the value.
            Date = pszToken[0].Remove(0, pszToken[0].IndexOf('=') + 1);
            DataFormatType = pszToken[1].Remove(0, pszToken[1].IndexOf('=') + 1);
            CalibrationTechniqueType = pszToken[2].Remove(0, pszToken[2].IndexOf('=') + 1);

            // Each table keeps text from its first '[' onward, dropping the name prefix, then
            // splits on commas into one string per frequency band. Commas are consumed here, so
            // they cannot be decimal separators inside the stored numbers. If a token has no '[',
            // IndexOf returns -1 and Remove(0, -1) throws.
            Magnitude_200A_10mV = pszToken[3].Remove(0, pszToken[3].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200A_10mV = pszToken[4].Remove(0, pszToken[4].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200A_100mV = pszToken[5].Remove(0, pszToken[5].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200A_100mV = pszToken[6].Remove(0, pszToken[6].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20A_10mV = pszToken[7].Remove(0, pszToken[7].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20A_10mV = pszToken[8].Remove(0, pszToken[8].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20A_100mV = pszToken[9].Remove(0, pszToken[9].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20A_100mV = pszToken[10].Remove(0, pszToken[10].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);


            Magnitude_2A_10mV = pszToken[11].Remove(0, pszToken[11].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2A_10mV = pszToken[12].Remove(0, pszToken[12].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2A_100mV = pszToken[13].Remove(0, pszToken[13].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2A_100mV = pszToken[14].Remove(0, pszToken[14].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Magnitude_200mA_10mV = pszToken[15].Remove(0, pszToken[15].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200mA_10mV = pszToken[16].Remove(0, pszToken[16].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200mA_100mV = pszToken[17].Remove(0, pszToken[17].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200mA_100mV = pszToken[18].Remove(0, pszToken[18].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Magnitude_20mA_10mV = pszToken[19].Remove(0, pszToken[19].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20mA_10mV = pszToken[20].Remove(0, pszToken[20].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20mA_100mV = pszToken[21].Remove(0, pszToken[21].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20mA_100mV = pszToken[22].Remove(0, pszToken[22].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2mA_10mV = pszToken[23].Remove(0, pszToken[23].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2mA_10mV = pszToken[24].Remove(0, pszToken[24].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2mA_100mV = pszToken[25].Remove(0, pszToken[25].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2mA_100mV = pszToken[26].Remove(0, pszToken[26].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Magnitude_200uA_10mV = pszToken[27].Remove(0, pszToken[27].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200uA_10mV = pszToken[28].Remove(0, pszToken[28].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200uA_100mV = pszToken[29].Remove(0, pszToken[29].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200uA_100mV = pszToken[30].Remove(0, pszToken[30].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20uA_10mV = pszToken[31].Remove(0, pszToken[31].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20uA_10mV = pszToken[32].Remove(0, pszToken[32].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20uA_100mV = pszToken[33].Remove(0, pszToken[33].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20uA_100mV = pszToken[34].Remove(0, pszToken[34].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Magnitude_2uA_10mV = pszToken[35].Remove(0, pszToken[35].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2uA_10mV = pszToken[36].Remove(0, pszToken[36].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2uA_100mV = pszToken[37].Remove(0, pszToken[37].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2uA_100mV = pszToken[38].Remove(0, pszToken[38].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200nA_10mV = pszToken[39].Remove(0, pszToken[39].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200nA_10mV = pszToken[40].Remove(0, pszToken[40].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200nA_100mV = pszToken[41].Remove(0, pszToken[41].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200nA_100mV = pszToken[42].Remove(0, pszToken[42].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Magnitude_20nA_10mV = pszToken[43].Remove(0, pszToken[43].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20nA_10mV = pszToken[44].Remove(0, pszToken[44].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20nA_100mV = pszToken[45].Remove(0, pszToken[45].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20nA_100mV = pszToken[46].Remove(0, pszToken[46].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2nA_10mV = pszToken[47].Remove(0, pszToken[47].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2nA_10mV = pszToken[48].Remove(0, pszToken[48].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2nA_100mV = pszToken[49].Remove(0, pszToken[49].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2nA_100mV = pszToken[50].Remove(0, pszToken[50].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            // Tokens 51 to 56 fill the E gain tables in 5, 10, 50 order, alternating magnitude and
            // phase, like the base tables.
            x5EGainMag = pszToken[51].Remove(0, pszToken[51].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x5EGainPhase = pszToken[52].Remove(0, pszToken[52].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x10EGainMag = pszToken[53].Remove(0, pszToken[53].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x10EGainPhase = pszToken[54].Remove(0, pszToken[54].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x50EGainMag = pszToken[55].Remove(0, pszToken[55].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x50EGainPhase = pszToken[56].Remove(0, pszToken[56].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);

            Range2_5VEMag = pszToken[57].Remove(0, pszToken[57].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Range2_5VEPhase = pszToken[58].Remove(0, pszToken[58].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            
            x5IGainMag = pszToken[59].Remove(0, pszToken[59].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x5IGainPhase = pszToken[60].Remove(0, pszToken[60].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x10IGainMag = pszToken[61].Remove(0, pszToken[61].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x10IGainPhase = pszToken[62].Remove(0, pszToken[62].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x50IGainMag = pszToken[63].Remove(0, pszToken[63].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            x50IGainPhase = pszToken[64].Remove(0, pszToken[64].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
        }
	
		public double Magnitude
		{
			get
			{
				// Seeds the result with the raw value, so a range index outside 0 to 11 with no
				// applicable gain correction returns the raw magnitude unchanged.
				double dMagnitude = m_dMagnitude;
				try
				{
					// base impedance magnitude
					Polynomial pZmag100m = null;
					// Amplitude chooses between the 10mV and 100mV families of base tables. For
					// example, 0.01 picks Magnitude_2mA_10mV for range 5, while 0.1 picks
					// Magnitude_2mA_100mV.
					if (m_dAmplitude < 0.05)
					{
						// Range index 0 is the largest range (200A) and 11 the smallest (2nA).
						// Unlisted values leave the polynomial null.
						switch (m_iIRange)
						{
							// Reads the band's coefficient string, converts the stored '.' decimal
							// points to the current culture's separator, and passes it to
							// DoubleVector's string constructor. A band index past the array end,
							// or text DoubleVector cannot parse, throws and is caught below.
							case 0: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 1: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 2: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 3: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 4: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 5: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 6: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 7: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 8: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 9: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 10: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 11: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
						}
					}
					else
					{
						switch (m_iIRange)
						{
							case 0: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 1: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 2: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 3: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 4: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 5: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 6: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 7: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 8: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 9: pZmag100m = new Polynomial(new DoubleVector((Magnitude_200nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 10: pZmag100m = new Polynomial(new DoubleVector((Magnitude_20nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 11: pZmag100m = new Polynomial(new DoubleVector((Magnitude_2nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
						}

					}
					// The base correction is the only step guarded by null. The gain and range
					// steps below each build their polynomial only inside their own condition.
					if (pZmag100m != null)
					{
						// Applied at any frequency. For example, raw 1000 with a polynomial
						// evaluating to 1.02 at the measurement frequency gives 1020 before any
						// gain factor.
						dMagnitude = m_dMagnitude * pZmag100m.Evaluate(m_dFrequency);
					}
					// gain magnitude
					UInt32 uiEGain = (m_uiStatus & 0x0030) >> 4;
					UInt32 uiIGain = (m_uiStatus & 0x00C0) >> 6;

					// Codes 1, 2 and 3 map to the x5, x10 and x50 tables. At most one E gain
					// factor applies, and never at or below 10000.
					if (uiEGain == 1 && m_dFrequency > 10000) // 10000 is where the curve fit starts
					{
						Polynomial pEGainm = new Polynomial(new DoubleVector((x5EGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pEGainm.Evaluate(m_dFrequency);
					}
					else if (uiEGain == 2 && m_dFrequency > 10000)
					{
						Polynomial pEGainm = new Polynomial(new DoubleVector((x10EGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pEGainm.Evaluate(m_dFrequency);
					}
					else if (uiEGain == 3 && m_dFrequency > 10000)
					{
						Polynomial pEGainm = new Polynomial(new DoubleVector((x50EGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pEGainm.Evaluate(m_dFrequency);
					}
										
					// Applies only when all three hold: the instrument is flagged PARSTAT4000
					// family, bit 15 is clear, and the frequency is above 10000. Setting bit 15
					// skips it.
					if (m_IsPARSTAT4000Family && (m_uiStatus & 0x8000) == 0 && m_dFrequency > 10000)
					{
						Polynomial pR2_5vEMag = new Polynomial(new DoubleVector((Range2_5VEMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pR2_5vEMag.Evaluate(m_dFrequency);
					}
										
					if (uiIGain == 1 && m_dFrequency > 10000)
					{
						Polynomial pIGainm = new Polynomial(new DoubleVector((x5IGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pIGainm.Evaluate(m_dFrequency);
					}
					else if (uiIGain == 2 && m_dFrequency > 10000)
					{
						Polynomial pIGainm = new Polynomial(new DoubleVector((x10IGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pIGainm.Evaluate(m_dFrequency);
					}
					else if (uiIGain == 3 && m_dFrequency > 10000)
					{
						Polynomial pIGainm = new Polynomial(new DoubleVector((x50IGainMag[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dMagnitude *= pIGainm.Evaluate(m_dFrequency);
					}
				}
				catch (Exception)
				{
					// Any exception, such as a short table, a bad index or unparseable text,
					// discards every factor already multiplied in and returns the raw magnitude.
					// The result is never partly corrected.
					dMagnitude = m_dMagnitude;	// all of the correction or none
				}
				return dMagnitude;
			}
		}

		public double Phase
		{
			get
			{
				double dPhase = m_dPhase;
				try
				{
					// base impedance phase
					Polynomial pZphase100m = null;
					// Uses the same 0.05 amplitude threshold and range mapping as Magnitude, so a
					// measurement's magnitude and phase always come from matching 10mV or 100mV
					// tables.
					if (m_dAmplitude < 0.05)
					{
						switch (m_iIRange)
						{
							case 0: pZphase100m = new Polynomial(new DoubleVector((Phase_200A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 1: pZphase100m = new Polynomial(new DoubleVector((Phase_20A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 2: pZphase100m = new Polynomial(new DoubleVector((Phase_2A_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 3: pZphase100m = new Polynomial(new DoubleVector((Phase_200mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 4: pZphase100m = new Polynomial(new DoubleVector((Phase_20mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 5: pZphase100m = new Polynomial(new DoubleVector((Phase_2mA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 6: pZphase100m = new Polynomial(new DoubleVector((Phase_200uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 7: pZphase100m = new Polynomial(new DoubleVector((Phase_20uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 8: pZphase100m = new Polynomial(new DoubleVector((Phase_2uA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 9: pZphase100m = new Polynomial(new DoubleVector((Phase_200nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 10: pZphase100m = new Polynomial(new DoubleVector((Phase_20nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 11: pZphase100m = new Polynomial(new DoubleVector((Phase_2nA_10mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
						}
					}
					else
					{
						switch (m_iIRange)
						{
							case 0: pZphase100m = new Polynomial(new DoubleVector((Phase_200A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 1: pZphase100m = new Polynomial(new DoubleVector((Phase_20A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 2: pZphase100m = new Polynomial(new DoubleVector((Phase_2A_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 3: pZphase100m = new Polynomial(new DoubleVector((Phase_200mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 4: pZphase100m = new Polynomial(new DoubleVector((Phase_20mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 5: pZphase100m = new Polynomial(new DoubleVector((Phase_2mA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 6: pZphase100m = new Polynomial(new DoubleVector((Phase_200uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 7: pZphase100m = new Polynomial(new DoubleVector((Phase_20uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 8: pZphase100m = new Polynomial(new DoubleVector((Phase_2uA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 9: pZphase100m = new Polynomial(new DoubleVector((Phase_200nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 10: pZphase100m = new Polynomial(new DoubleVector((Phase_20nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
							case 11: pZphase100m = new Polynomial(new DoubleVector((Phase_2nA_100mV[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))); break;
						}
					}
					if (pZphase100m != null)
					{
						// Additive offset. For example, raw -45 with a polynomial giving 1.5
						// yields -43.5 before gain corrections.
						dPhase = m_dPhase + pZphase100m.Evaluate(m_dFrequency);
					}

					// gain phase
					UInt32 uiEGain = (m_uiStatus & 0x0030) >> 4;
					UInt32 uiIGain = (m_uiStatus & 0x00C0) >> 6;

					// The same status-bit decoding and the same above-10000 rule as in Magnitude
					// keep phase and magnitude corrections consistent.
					if (uiEGain == 1 && m_dFrequency > 10000) // 10000 is where the curve fit starts
					{
						Polynomial pEGainp = new Polynomial(new DoubleVector((x5EGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pEGainp.Evaluate(m_dFrequency);
					}
					else if (uiEGain == 2 && m_dFrequency > 10000)
					{
						Polynomial pEGainp = new Polynomial(new DoubleVector((x10EGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pEGainp.Evaluate(m_dFrequency);
					}
					else if (uiEGain == 3 && m_dFrequency > 10000)
					{
						Polynomial pEGainp = new Polynomial(new DoubleVector((x50EGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pEGainp.Evaluate(m_dFrequency);
					}

					// Same three-part condition as the magnitude Range2_5VE step, using the phase
					// table instead.
					if (m_IsPARSTAT4000Family && (m_uiStatus & 0x8000) == 0 && m_dFrequency > 10000)
					{
						Polynomial pR2_5vEPhase = new Polynomial(new DoubleVector((Range2_5VEPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pR2_5vEPhase.Evaluate(m_dFrequency);
					}

					if (uiIGain == 1 && m_dFrequency > 10000)
					{
						Polynomial pIGainp = new Polynomial(new DoubleVector((x5IGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pIGainp.Evaluate(m_dFrequency);
					}
					else if (uiIGain == 2 && m_dFrequency > 10000)
					{
						Polynomial pIGainp = new Polynomial(new DoubleVector((x10IGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pIGainp.Evaluate(m_dFrequency);
					}
					else if (uiIGain == 3 && m_dFrequency > 10000)
					{
						Polynomial pIGainp = new Polynomial(new DoubleVector((x50IGainPhase[GetCalIndex(m_dFrequency)].Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))));
						dPhase += pIGainp.Evaluate(m_dFrequency);
					}
				}
				catch (Exception) 
				{
					// As in Magnitude, any failure restores the raw phase so no partial sum of
					// offsets is returned.
					dPhase = m_dPhase;	// all of the correction or none
				}
				return dPhase;
			}
		}

		/// <summary>
		/// Maps a frequency to a band index from 0 (highest, above 5000000 up to 10000000) to 16
		/// (lowest). Each band excludes its lower bound and includes its upper bound. For example,
		/// 75000 gives 5, exactly 10000 gives 7, and 10001 gives 6.
		/// </summary>
		private int GetCalIndex(double dFrequency)
		{
			// Index 16 is also the result for anything outside every listed band: above 10000000,
			// at or below 0.1, zero, negative, or NaN. The tables therefore need at least 17
			// entries for those frequencies to avoid an exception.
			int iIndex = 16;	// set default to the last index

			if (dFrequency > 5000000 && dFrequency <= 10000000)
			{
				iIndex = 0;
			}
			else if (dFrequency > 2500000 && dFrequency <= 5000000)
			{
				iIndex = 1;
			}
			else if (dFrequency > 1000000 && dFrequency <= 2500000)
			{
				iIndex = 2;
			}
			else if (dFrequency > 500000 && dFrequency <= 1000000)
			{
				iIndex = 3;
			}
			else if (dFrequency > 100000 && dFrequency <= 500000)
			{
				iIndex = 4;
			}
			else if (dFrequency > 50000 && dFrequency <= 100000)
			{
				iIndex = 5;
			}
			else if (dFrequency > 10000 && dFrequency <= 50000)
			{
				// This is the lowest band the gain corrections can reach, because they require
				// frequency above 10000. The gain and Range2_5VE tables are indexed only at 0 to
				// 6.
				iIndex = 6;
			}
			else if (dFrequency > 5000 && dFrequency <= 10000)
			{
				iIndex = 7;
			}
			else if (dFrequency > 1000 && dFrequency <= 5000)
			{
				iIndex = 8;
			}
			else if (dFrequency > 500 && dFrequency <= 1000)
			{
				iIndex = 9;
			}
			else if (dFrequency > 100 && dFrequency <= 500)
			{
				iIndex = 10;
			}
			else if (dFrequency > 50 && dFrequency <= 100)
			{
				iIndex = 11;
			}
			else if (dFrequency > 10 && dFrequency <= 50)
			{
				iIndex = 12;
			}
			else if (dFrequency > 5 && dFrequency <= 10)
			{
				iIndex = 13;
			}
			else if (dFrequency > 1 && dFrequency <= 5)
			{
				iIndex = 14;
			}
			else if (dFrequency > 0.5 && dFrequency <= 1)
			{
				iIndex = 15;
			}
			else if (dFrequency > 0.1 && dFrequency <= 0.5)
			{
				// Same value as the default. It is listed so that 0.1 to 0.5 is named explicitly,
				// but it does not change the result.
				iIndex = 16;
			}

			return iIndex;
		}
	
		/// <summary>
		/// In-phase part of the corrected impedance. It reads Magnitude and Phase, so each access
		/// re-parses and re-evaluates all applicable polynomials.
		/// </summary>
		public double Real
		{
			get
			{
				// 57.295779 converts degrees to radians, since Math.Cos takes radians. For
				// example, magnitude 100 and phase 60 give about 100 × 0.5 = 50.
				return Magnitude * Math.Cos(Phase / 57.295779);
			}
		}

		/// <summary>
		/// Quadrature part of the corrected impedance. It uses the same degree conversion as Real
		/// and also recomputes both corrections on every read.
		/// </summary>
		public double Imaginary
		{
			get
			{
				// For example, magnitude 100 and phase -30 give about 100 × -0.5 = -50. The sign
				// follows the corrected phase.
				return Magnitude * Math.Sin(Phase / 57.295779);
			}
		}
	
	}
}
