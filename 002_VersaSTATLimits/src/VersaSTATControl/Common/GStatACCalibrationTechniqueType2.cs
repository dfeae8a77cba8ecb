/*
 * Corrects a measured AC magnitude and phase using calibration polynomials read from a text
 * string. The constructor parses that string into three header values and, for each of twelve
 * current ranges, a magnitude table and a phase table of coefficient-vector strings. SetParameters
 * records one raw measurement. The Magnitude and Phase getters pick a table by range and an entry
 * by frequency band through GetCalIndex, then build a polynomial from that entry and evaluate it
 * at the measurement frequency. The raw magnitude is multiplied by that result and the raw phase
 * has it added; Real and Imaginary turn the corrected pair into rectangular form. Every read
 * recomputes from scratch, and any failure on the way returns the uncorrected value.
 */
using System;
using System.Collections.Generic;

using CenterSpace.NMath.Core;


namespace VersaSTATControl
{
	/// <summary>
	/// Holds one parsed calibration set plus the latest raw measurement. SetParameters must run
	/// before the getters mean anything: until then every measurement field is zero, so range 0 and
	/// frequency 0 select entry 16 of the first table, and the zero magnitude stays zero after
	/// scaling.
	/// </summary>
	class GStatACCalibrationTechniqueType2
	{
        /// <summary>
        /// Raw magnitude; the Magnitude getter scales it by the calibration polynomial's value.
        /// </summary>
        protected Double			m_dMagnitude;		// return measured values
        /// <summary>
        /// Raw phase in degrees; the Phase getter adds the calibration polynomial's value to it.
        /// </summary>
        protected Double			m_dPhase;			// return measured values
        /// <summary>
        /// Used twice: GetCalIndex maps it to a band to choose the table entry, and it is the point
        /// where the chosen polynomial is evaluated.
        /// </summary>
        protected Double			m_dFrequency;		// measurement frequency
		/// <summary>
		/// Values 0 to 11 select a table row in the getters, in declaration order from the
		/// 200A_100A tables down to the 2nA_1nA tables; any other value leaves both readings
		/// uncorrected.
		/// </summary>
		protected int				m_iIRange;			// reporting current measurement range
		protected UInt32			m_uiStatus;			// measured status word
        protected Double            m_dAmplitude;

        /// <summary>
        /// Each table holds one coefficient-vector string per frequency band, in the bracketed text
        /// form handed to DoubleVector. The two-entry defaults are overwritten by parsing, and a
        /// table needs at least 17 entries because GetCalIndex can return 16; a shorter table
        /// throws inside the getter, which then returns the raw value.
        /// </summary>
        public string[] Magnitude_200A_100A = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200A_100A = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20A_2A = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20A_2A = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2A_1A = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2A_1A = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200mA_100mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200mA_100mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20mA_10mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20mA_10mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2mA_1mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2mA_1mA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200uA_100uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200uA_100uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20uA_10uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20uA_10uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2uA_1uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2uA_1uA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_200nA_100nA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_200nA_100nA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_20nA_10nA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_20nA_10nA = { "[ 0 ]", "[ 0 ]" };
        public string[] Magnitude_2nA_1nA = { "[ 0 ]", "[ 0 ]" };
        public string[] Phase_2nA_1nA = { "[ 0 ]", "[ 0 ]" };

        /// <summary>
        /// Calibration text exactly as passed in, kept after parsing.
        /// </summary>
        public string m_CalDataStr = "";
        public string Date = "";
        public string DataFormatType = "";
        public string CalibrationTechniqueType = "";
        

        /// <summary>
        /// Parsing runs at once and is not guarded, so a malformed string makes the constructor
        /// throw and no object is created. The ref argument is only read, never changed.
        /// </summary>
        public GStatACCalibrationTechniqueType2(ref string _CalDataStr)
        {
            ParseCalibrationDataString(ref _CalDataStr);
        }


		/// <summary>
		/// Stores one raw reading without any checks; later reads of Magnitude, Phase, Real and
		/// Imaginary use these values until the next call.
		/// </summary>
		public void SetParameters(Double dMagnitude, Double dPhase, Double dFrequency, int iRange, UInt32 uiStatus, Double dAmplitude)
		{
			m_dMagnitude =	dMagnitude;
			m_dPhase =		dPhase;
			m_dFrequency =	dFrequency;
			m_iIRange =		iRange;
			m_uiStatus =	uiStatus;
            m_dAmplitude = dAmplitude;
		}

        /// <summary>
        /// Expects the whole string wrapped in one pair of square brackets, holding 27
        /// bracket-joined sections: date, data format, technique type, then magnitude and phase
        /// tables alternating for the twelve ranges in the same order as the fields.
        /// </summary>
        public void ParseCalibrationDataString(ref string _CalDataStr)
        {
            m_CalDataStr = _CalDataStr;
            // Splitting on "][" yields the sections; fewer than 27 makes the index 26 access below
            // throw IndexOutOfRangeException.
            string[] VersaStatCalData = m_CalDataStr.Split(new string[] { "][" }, StringSplitOptions.None);
            // Drops the opening bracket of the whole string, which the split leaves on the first
            // section.
            VersaStatCalData[0] = VersaStatCalData[0].Remove(0, 1);
            // Cuts from the last ']' to the end, removing the closing bracket of the whole string
            // and anything after it.
            VersaStatCalData[26] = VersaStatCalData[26].Remove(VersaStatCalData[26].LastIndexOf(']'));

            // Keeps the text after the first '='. If there is no '=', IndexOf gives -1, so nothing
            // is removed and the whole section is kept.
            Date = VersaStatCalData[0].Remove(0, VersaStatCalData[0].IndexOf('=') + 1);
            DataFormatType = VersaStatCalData[1].Remove(0, VersaStatCalData[1].IndexOf('=') + 1);
            CalibrationTechniqueType = VersaStatCalData[2].Remove(0, VersaStatCalData[2].IndexOf('=') + 1);
            // Drops any label before the first '[' and splits the rest on commas, one string per
            // frequency band; for example "M=[ 1 2 ],[ 3 4 ]" becomes "[ 1 2 ]" and "[ 3 4 ]". A
            // section with no '[' makes Remove get -1 and throw ArgumentOutOfRangeException.
            Magnitude_200A_100A = VersaStatCalData[3].Remove(0, VersaStatCalData[3].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200A_100A = VersaStatCalData[4].Remove(0, VersaStatCalData[4].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20A_2A = VersaStatCalData[5].Remove(0, VersaStatCalData[5].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20A_2A = VersaStatCalData[6].Remove(0, VersaStatCalData[6].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2A_1A = VersaStatCalData[7].Remove(0, VersaStatCalData[7].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2A_1A = VersaStatCalData[8].Remove(0, VersaStatCalData[8].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200mA_100mA = VersaStatCalData[9].Remove(0, VersaStatCalData[9].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200mA_100mA = VersaStatCalData[10].Remove(0, VersaStatCalData[10].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20mA_10mA = VersaStatCalData[11].Remove(0, VersaStatCalData[11].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20mA_10mA = VersaStatCalData[12].Remove(0, VersaStatCalData[12].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2mA_1mA = VersaStatCalData[13].Remove(0, VersaStatCalData[13].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2mA_1mA = VersaStatCalData[14].Remove(0, VersaStatCalData[14].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200uA_100uA = VersaStatCalData[15].Remove(0, VersaStatCalData[15].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200uA_100uA = VersaStatCalData[16].Remove(0, VersaStatCalData[16].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20uA_10uA = VersaStatCalData[17].Remove(0, VersaStatCalData[17].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20uA_10uA = VersaStatCalData[18].Remove(0, VersaStatCalData[18].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2uA_1uA = VersaStatCalData[19].Remove(0, VersaStatCalData[19].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2uA_1uA = VersaStatCalData[20].Remove(0, VersaStatCalData[20].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_200nA_100nA = VersaStatCalData[21].Remove(0, VersaStatCalData[21].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_200nA_100nA = VersaStatCalData[22].Remove(0, VersaStatCalData[22].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_20nA_10nA = VersaStatCalData[23].Remove(0, VersaStatCalData[23].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_20nA_10nA = VersaStatCalData[24].Remove(0, VersaStatCalData[24].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Magnitude_2nA_1nA = VersaStatCalData[25].Remove(0, VersaStatCalData[25].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
            Phase_2nA_1nA = VersaStatCalData[26].Remove(0, VersaStatCalData[26].IndexOf('[')).Split(new string[] { "," }, StringSplitOptions.None);
        }

        /// <summary>
        /// Corrected magnitude, recomputed on each read from the stored raw values.
        /// </summary>
        public Double Magnitude
        {
            get
            {
                // Fallback result, returned unchanged when no row matches the range or any step
                // throws.
                Double _Magnitude = m_dMagnitude;

                // Errors such as a bad table index or an unparsable vector are swallowed here, so
                // callers cannot tell a corrected value from a raw one.
                try
                {
                    Polynomial CalPoly = null;
                    switch (m_iIRange)
                    {
                        case 0:
                            // Replacing "." with the current culture's decimal separator lets the
                            // text parse the same way everywhere; where the separator is a comma,
                            // "1.5" becomes "1,5" before DoubleVector reads it.
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_200A_100A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 1:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_20A_2A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                           break;

                        case 2:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_2A_1A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 3:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_200mA_100mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 4:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_20mA_10mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 5:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_2mA_1mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 6:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_200uA_100uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 7:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_20uA_10uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 8:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_2uA_1uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 9:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_200nA_100nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 10:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_20nA_10nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 11:
                            CalPoly = new Polynomial(new DoubleVector(Magnitude_2nA_1nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        // Ranges outside 0 to 11 leave CalPoly null, so the raw magnitude is
                        // returned.
                        default:
                            break;
                    }
                    if (CalPoly != null)
                    {
                            // Scaling example: raw 0.5 with the polynomial evaluating to 1.02 at
                            // this frequency gives 0.51.
                            _Magnitude = m_dMagnitude * CalPoly.Evaluate(m_dFrequency);

                    }
                }
                catch (System.Exception e)
                {
                }
                return _Magnitude;
            }
        }

        /// <summary>
        /// Corrected phase in degrees, built the same way as Magnitude but from the phase tables.
        /// </summary>
        public Double Phase
        {
            get
            {
                // Fallback result for an unknown range or any exception below.
                double _Phase = m_dPhase;
                try
                {
                    Polynomial CalPoly = null;
                    switch (m_iIRange)
                    {
                        case 0:
                            CalPoly = new Polynomial(new DoubleVector(Phase_200A_100A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 1:
                            CalPoly = new Polynomial(new DoubleVector(Phase_20A_2A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 2:
                            CalPoly = new Polynomial(new DoubleVector(Phase_2A_1A[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 3:
                            CalPoly = new Polynomial(new DoubleVector(Phase_200mA_100mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 4:
                            CalPoly = new Polynomial(new DoubleVector(Phase_20mA_10mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 5:
                            CalPoly = new Polynomial(new DoubleVector(Phase_2mA_1mA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 6:
                            CalPoly = new Polynomial(new DoubleVector(Phase_200uA_100uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 7:
                            CalPoly = new Polynomial(new DoubleVector(Phase_20uA_10uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 8:
                            CalPoly = new Polynomial(new DoubleVector(Phase_2uA_1uA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;
                        case 9:
                            CalPoly = new Polynomial(new DoubleVector(Phase_200nA_100nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 10:
                            CalPoly = new Polynomial(new DoubleVector(Phase_20nA_10nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        case 11:
                            CalPoly = new Polynomial(new DoubleVector(Phase_2nA_1nA[GetCalIndex(m_dFrequency)].Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                            break;

                        // Unknown ranges leave CalPoly null and the raw phase is returned.
                        default:
                            break;
                    }
                    if (CalPoly != null)
                    {
                        // The correction is additive: raw -30 with the polynomial evaluating to
                        // -1.5 gives -31.5.
                        _Phase =m_dPhase + CalPoly.Evaluate(m_dFrequency);
                    }
                }
                catch (System.Exception e)
                {
                }
                return _Phase;
            }
        }


        /// <summary>
        /// Maps a frequency to a table entry. Bands run from high to low frequency, each excluding
        /// its lower bound and including its upper one. For example, 75000 falls in (50000, 100000]
        /// and gives 5, and 1 falls in (0.5, 1] and gives 15.
        /// </summary>
        int GetCalIndex(Double dFrequency)
        {
            // Starts at the last entry, the same value every unmatched case ends with.
            int iCalindex = 16;
                	if(dFrequency > 5000000 && dFrequency <= 10000000)
		{
            iCalindex = 0;
        }else
            	if(dFrequency > 2500000 && dFrequency <= 5000000)
		{
            iCalindex = 1;
                    }
		else
            	if(dFrequency > 1000000 && dFrequency <= 2500000)
		{
			iCalindex = 2;
                    }
		else
			if(dFrequency > 500000 && dFrequency <= 1000000)
                {
                    iCalindex = 3;
                }
                else
			if(dFrequency > 100000 && dFrequency <= 500000)
		{
			iCalindex = 4;
                }
                else
                    if(dFrequency > 50000 && dFrequency <= 100000)
		{
            iCalindex = 5;
                    }
		else
            	if(dFrequency > 10000 && dFrequency <= 50000)
		{
			iCalindex = 6;
                    }
		else
			if(dFrequency > 5000 && dFrequency <= 10000)
                {
                    iCalindex = 7;
                }
                else
			if(dFrequency > 1000 && dFrequency <= 5000)
		{
			iCalindex = 8;
                }
                else
			if(dFrequency > 500 && dFrequency <= 1000)
		{
			iCalindex = 9;
                }
                else
			if(dFrequency > 100 && dFrequency <= 500)
		{
			iCalindex = 10;
                }
                else
			if(dFrequency > 50 && dFrequency <= 100)
		{
			iCalindex = 11;
                }
                else
			if(dFrequency > 10 && dFrequency <= 50)
		{
			iCalindex = 12;
                }
                else
			if(dFrequency > 5 && dFrequency <= 10)
		{
			iCalindex = 13;
                }
                else
			if(dFrequency > 1 && dFrequency <= 5)
		{
			iCalindex = 14;
                }
                else
			if(dFrequency > 0.5 && dFrequency <= 1)
		{
			iCalindex = 15;
                }
                else
			if(dFrequency > 0.1 && dFrequency <= 0.5)
		{
			// Frequencies in (0.1, 0.5] and every value that matches no band share entry 16, the
			// lowest band. That includes 0.1 and below, values above 10000000, negatives and NaN,
			// since every comparison with NaN is false.
			iCalindex = 16;
		}
		else
		{
			// Set icalindex to lowest frequency cal values for all other case
			iCalindex = 16;
		}

            return iCalindex;
        }

        /// <summary>
        /// Polar to rectangular: 57.295779 is the number of degrees in a radian, so dividing
        /// converts Phase to radians for Cos. A magnitude of 2 at 60 degrees gives 1. Each read
        /// evaluates both getters again.
        /// </summary>
        public Double Real
        {
            get
            {
                return Magnitude * System.Math.Cos((Phase / 57.295779));
            }
        }

        /// <summary>
        /// Uses the same conversion as Real, with Sin. A magnitude of 2 at 60 degrees gives about
        /// 1.732.
        /// </summary>
        public Double Imaginary
        {
            get
            {
                return Magnitude * System.Math.Sin((Phase / 57.295779));
            }
        }
	}
}
