/*
 * Corrects a measured magnitude and phase pair using piecewise polynomial fits, chosen by a
 * current range value and a frequency, and exposes the corrected pair in both polar and
 * rectangular form. The constructor only stores its five inputs; nothing is computed until a
 * property is read, and every read recomputes from the stored fields. Magnitude multiplies the raw
 * magnitude by one range-and-band factor, then by one more factor for each of status bits 16, 32,
 * 64 and 128 that is set. Phase subtracts offsets chosen the same way. Real and Imaginary read
 * both corrected properties and project them with cosine and sine.
 */
using System;

#pragma warning disable 1591		// Missing XML comment for publicly visible type or member <Member>

namespace VersaSTATControl
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. It caches nothing: each property
    /// getter walks its whole selection chain again from the fields, so reading Real and then
    /// Imaginary evaluates the Magnitude and Phase chains twice each. The fields are protected, so
    /// a derived type can change them, and later reads then follow the new values.
    /// </summary>
    class CalibrateV3V42A
    {
        /// <summary>
        /// Raw magnitude as passed to the constructor. Magnitude scales this value. It is returned
        /// unchanged only when no range band matches and no status bit adds a factor.
        /// </summary>
        protected double m_dMagnitude;
        /// <summary>
        /// Raw phase as passed to the constructor. Phase subtracts offsets from it. After
        /// correction, Real and Imaginary treat it as degrees, because they divide it by about
        /// 180/π before taking cosine and sine.
        /// </summary>
        protected double m_dPhase;
        /// <summary>
        /// Picks the band inside each range table and is also the variable of the fitted
        /// polynomial. Each band excludes its lower bound and includes its upper bound, so 10.0
        /// belongs to the band ending at 10.0. The first band has no lower bound, so zero and
        /// negative values land there. Values above 1000000.0 match no band. NaN fails every
        /// comparison, so in both of those cases the range correction and every status correction
        /// are skipped.
        /// </summary>
        protected double m_dFrequency;
        /// <summary>
        /// Selects the table of polynomials. It is compared with == against fixed double literals,
        /// so it must equal one of them exactly as a double. Any other value, even a close one,
        /// leaves magnitude and phase without a range correction, although status corrections still
        /// apply.
        /// </summary>
        protected double m_dIRange;
        /// <summary>
        /// Bit flags. The getters test only bits 16, 32, 64 and 128, and each set bit adds one more
        /// correction stage after the range table. All other bits have no effect in this class.
        /// </summary>
        protected uint m_uiStatus;

        /// <summary>
        /// Stores the inputs without checking them. An unmatched range value or an out-of-band
        /// frequency raises no error here; it only shows up later as an uncorrected result.
        /// </summary>
        public CalibrateV3V42A(double dMagnitude, double dPhase, double dFrequency, double dIRange, uint uiStatus)
        {
            // The assignments may run in any order, because nothing is derived from them until a
            // getter runs.
            m_dMagnitude = dMagnitude;
            m_dPhase = dPhase;
            m_dFrequency = dFrequency;
            m_dIRange = dIRange;
			m_uiStatus = uiStatus;
		}

        /// <summary>
        /// Corrected magnitude. It starts from the raw value, applies at most one range-and-band
        /// factor, then up to four status factors, all as multiplications. A raw magnitude of zero
        /// therefore stays zero at every frequency and for every status value. Every step scales
        /// the raw value, and nothing adds to it.
        /// </summary>
        public double Magnitude
        {
            // Reads only the fields and changes nothing, so repeated reads give the same result
            // while the fields are unchanged.
            get
            {
                // Seeded with the raw magnitude. If IRange matches no table, or the frequency lies
                // above the last band, the status stages below then start from the uncorrected
                // value.
                double dData = m_dMagnitude;

                // Each range table is an if/else chain over frequency bands: at or below 1.0, then
                // (1, 10], (10, 100], (100, 1000], (1000, 10000], (10000, 50000], (50000, 100000],
                // (100000, 250000], (250000, 500000], (500000, 750000] and (750000, 1000000]. That
                // gives eleven bands in every table except the last one.
                if (m_dIRange == 2.0)
                {
                    // Every later band tests both of its bounds, so the order of the chain does
                    // not decide the winner: exactly one band matches any non-NaN frequency up to
                    // 1000000.0. Worked case: raw magnitude 1.0 at frequency 0.5 gives 1.0 ×
                    // (-1.819445E-07 × 0.5 + 1.003711) ≈ 1.00371091.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (-1.819445E-07 * m_dFrequency + 1.0037110000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (1.571977E-07 * Math.Pow(m_dFrequency, 3) - 4.115490E-06 * Math.Pow(m_dFrequency, 2) + 8.639015E-06 * m_dFrequency + 1.0037160000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-1.174425E-09 * Math.Pow(m_dFrequency, 3) + 3.122481E-07 * Math.Pow(m_dFrequency, 2) - 2.799664E-05 * m_dFrequency + 1.0037910000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (-1.011067E-10 * Math.Pow(m_dFrequency, 2) + 4.723340E-07 * m_dFrequency + 1.0028710000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (1.068859E-26 * Math.Pow(m_dFrequency, 6) - 4.088329E-22 * Math.Pow(m_dFrequency, 5) + 5.800955E-18 * Math.Pow(m_dFrequency, 4) - 3.474283E-14 * Math.Pow(m_dFrequency, 3) + 3.668588E-11 * Math.Pow(m_dFrequency, 2) + 9.355855E-08 * m_dFrequency + 1.0031630000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (-2.623612E-17 * Math.Pow(m_dFrequency, 3) + 8.287943E-12 * Math.Pow(m_dFrequency, 2) - 6.115951E-07 * m_dFrequency + 1.0059630000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (-1.628524E-17 * Math.Pow(m_dFrequency, 3) + 5.156454E-12 * Math.Pow(m_dFrequency, 2) - 4.010963E-07 * m_dFrequency + 1.0009900000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (8.029742E-14 * Math.Pow(m_dFrequency, 2) + 1.482995E-07 * m_dFrequency + 0.9804320000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (5.707649E-25 * Math.Pow(m_dFrequency, 4) + 2.603521E-19 * Math.Pow(m_dFrequency, 3) - 3.095993E-13 * Math.Pow(m_dFrequency, 2) + 2.457340E-07 * m_dFrequency + 0.9743165000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-2.250306E-24 * Math.Pow(m_dFrequency, 4) + 1.480194E-18 * Math.Pow(m_dFrequency, 3) + 2.433730E-12 * Math.Pow(m_dFrequency, 2) - 1.975791E-06 * m_dFrequency + 1.4221080000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (2.315032E-23 * Math.Pow(m_dFrequency, 4) - 7.955065E-17 * Math.Pow(m_dFrequency, 3) + 9.860500E-11 * Math.Pow(m_dFrequency, 2) - 5.229547E-05 * m_dFrequency + 11.2148800000);
                }
                else if (m_dIRange == 0.2)
                {
                    // Table for IRange 0.2, with the same band layout and its own fits. Example:
                    // frequency 10.0 falls in (1, 10], so the factor is 6.887449E-07 × 100 -
                    // 1.235877E-05 × 10 + 0.9995237 ≈ 0.99946899, and a raw magnitude of 100
                    // becomes about 99.9469.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (-2.536144E-05 * m_dFrequency + 0.9995327000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (6.887449E-07 * Math.Pow(m_dFrequency, 2) - 1.235877E-05 * m_dFrequency + 0.9995237000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (5.422500E-09 * Math.Pow(m_dFrequency, 2) - 1.126522E-06 * m_dFrequency + 0.9994821000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (7.644184E-11 * Math.Pow(m_dFrequency, 2) + 2.268365E-07 * m_dFrequency + 0.9994018000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (-2.527364E-19 * Math.Pow(m_dFrequency, 4) + 8.053444E-15 * Math.Pow(m_dFrequency, 3) - 9.119404E-11 * Math.Pow(m_dFrequency, 2) + 4.721444E-07 * m_dFrequency + 0.9993279000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (-1.329576E-18 * Math.Pow(m_dFrequency, 3) + 3.861859E-12 * Math.Pow(m_dFrequency, 2) - 2.855997E-08 * m_dFrequency + 1.0003380000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (3.519751E-12 * Math.Pow(m_dFrequency, 2) - 4.353420E-09 * m_dFrequency + 0.9998188000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (2.446955E-12 * Math.Pow(m_dFrequency, 2) + 3.385132E-07 * m_dFrequency + 0.9754689000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (7.174102E-18 * Math.Pow(m_dFrequency, 3) - 1.707301E-11 * Math.Pow(m_dFrequency, 2) + 9.308212E-06 * m_dFrequency - 0.1383829000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-9.202571E-35 * Math.Pow(m_dFrequency, 6) + 4.465254E-28 * Math.Pow(m_dFrequency, 5) - 8.938360E-22 * Math.Pow(m_dFrequency, 4) + 9.412088E-16 * Math.Pow(m_dFrequency, 3) - 5.452454E-10 * Math.Pow(m_dFrequency, 2) + 1.611391E-04 * m_dFrequency - 17.4318100000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (8.538526E-35 * Math.Pow(m_dFrequency, 6) - 4.172430E-28 * Math.Pow(m_dFrequency, 5) + 8.509039E-22 * Math.Pow(m_dFrequency, 4) - 9.299949E-16 * Math.Pow(m_dFrequency, 3) + 5.784003E-10 * Math.Pow(m_dFrequency, 2) - 1.970210E-04 * m_dFrequency + 29.9061500000);
                }
                else if (m_dIRange == 0.02)
                {
                    // Table for IRange 0.02. Its first-band slope is positive, so the factor rises
                    // slightly across that band: 1.000113 at frequency 0 and 1.000113 +
                    // 0.00001793496 ≈ 1.00013093 at frequency 1.0.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (1.793496E-05 * m_dFrequency + 1.0001130000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (-9.749792E-07 * Math.Pow(m_dFrequency, 2) + 1.328281E-05 * m_dFrequency + 1.0001400000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-5.440081E-09 * Math.Pow(m_dFrequency, 2) + 6.131260E-07 * m_dFrequency + 1.0001630000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (1.725280E-10 * Math.Pow(m_dFrequency, 2) + 1.029713E-07 * m_dFrequency + 1.0001570000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (-6.350797E-27 * Math.Pow(m_dFrequency, 6) + 2.898368E-22 * Math.Pow(m_dFrequency, 5) - 5.276883E-18 * Math.Pow(m_dFrequency, 4) + 4.958220E-14 * Math.Pow(m_dFrequency, 3) - 2.608537E-10 * Math.Pow(m_dFrequency, 2) + 7.919319E-07 * m_dFrequency + 0.9998585000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (6.230926E-18 * Math.Pow(m_dFrequency, 3) + 8.882610E-14 * Math.Pow(m_dFrequency, 2) + 2.313605E-08 * m_dFrequency + 1.0009070000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (9.456553E-13 * Math.Pow(m_dFrequency, 2) - 1.760805E-08 * m_dFrequency + 1.0015890000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (1.926406E-24 * Math.Pow(m_dFrequency, 4) - 8.667577E-19 * Math.Pow(m_dFrequency, 3) + 1.115636E-12 * Math.Pow(m_dFrequency, 2) - 3.349199E-08 * m_dFrequency + 1.0021490000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (7.668301E-19 * Math.Pow(m_dFrequency, 3) + 6.972525E-13 * Math.Pow(m_dFrequency, 2) - 1.866673E-08 * m_dFrequency + 1.0064780000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-1.505498E-17 * Math.Pow(m_dFrequency, 3) + 2.638959E-11 * Math.Pow(m_dFrequency, 2) - 1.372236E-05 * m_dFrequency + 3.4063220000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (1.465284E-18 * Math.Pow(m_dFrequency, 3) - 1.243315E-11 * Math.Pow(m_dFrequency, 2) + 1.640733E-05 * m_dFrequency - 4.3136640000);
                }
                else if (m_dIRange == 0.002)
                {
                    // Table for IRange 0.002. Band edges belong to the lower band, so frequency
                    // 1.0 uses the first line and gives -4.922177E-06 + 0.9992088 ≈ 0.99920388.
                    // Values just above 1.0 use the quadratic instead, which evaluates to about
                    // 0.99920718 as it approaches 1.0.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (-4.922177E-06 * m_dFrequency + 0.9992088000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (1.145624E-07 * Math.Pow(m_dFrequency, 2) + 4.694375E-07 * m_dFrequency + 0.9992066000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-5.858415E-10 * Math.Pow(m_dFrequency, 2) + 2.321875E-07 * m_dFrequency + 0.9992147000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (1.383160E-10 * Math.Pow(m_dFrequency, 2) + 1.480494E-07 * m_dFrequency + 0.9991988000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (-2.192894E-19 * Math.Pow(m_dFrequency, 4) + 7.339570E-15 * Math.Pow(m_dFrequency, 3) - 9.157150E-11 * Math.Pow(m_dFrequency, 2) + 4.652170E-07 * m_dFrequency + 0.9991067000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (-2.470427E-22 * Math.Pow(m_dFrequency, 4) + 5.343050E-17 * Math.Pow(m_dFrequency, 3) - 5.135974E-12 * Math.Pow(m_dFrequency, 2) + 3.626967E-08 * m_dFrequency + 0.9998431000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (6.479007E-18 * Math.Pow(m_dFrequency, 3) - 1.666081E-12 * Math.Pow(m_dFrequency, 2) - 8.304129E-08 * m_dFrequency + 1.0014550000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (2.222115E-12 * Math.Pow(m_dFrequency, 2) - 7.869212E-07 * m_dFrequency + 1.0396640000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (-3.666554E-17 * Math.Pow(m_dFrequency, 3) + 4.238111E-11 * Math.Pow(m_dFrequency, 2) - 1.447789E-05 * m_dFrequency + 2.5074650000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-3.432188E-28 * Math.Pow(m_dFrequency, 5) + 1.113672E-21 * Math.Pow(m_dFrequency, 4) - 1.381041E-15 * Math.Pow(m_dFrequency, 3) + 8.087002E-10 * Math.Pow(m_dFrequency, 2) - 2.221128E-04 * m_dFrequency + 23.9360600000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (-9.837567E-18 * Math.Pow(m_dFrequency, 3) + 2.989250E-11 * Math.Pow(m_dFrequency, 2) - 3.095727E-05 * m_dFrequency + 11.1102600000);
                }
                else if (m_dIRange == 0.0002)
                {
                    // Table for IRange 0.0002, with the same eleven bands. Each band's polynomial
                    // stands alone, so changing one else-if line alters results only for
                    // frequencies inside that band and leaves its neighbours as they were.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (2.711504E-05 * m_dFrequency + 0.9993208000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (-9.640710E-08 * Math.Pow(m_dFrequency, 2) + 1.828510E-06 * m_dFrequency + 0.9993425000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (1.504337E-09 * Math.Pow(m_dFrequency, 2) - 2.332368E-07 * m_dFrequency + 0.9993579000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (1.318884E-11 * Math.Pow(m_dFrequency, 2) + 1.210079E-07 * m_dFrequency + 0.9993358000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (2.152107E-15 * Math.Pow(m_dFrequency, 3) - 1.792310E-10 * Math.Pow(m_dFrequency, 2) + 3.184480E-07 * m_dFrequency + 0.9993585000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (1.120676E-15 * Math.Pow(m_dFrequency, 3) - 1.441447E-10 * Math.Pow(m_dFrequency, 2) - 1.590788E-07 * m_dFrequency + 1.0018480000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (-1.769032E-21 * Math.Pow(m_dFrequency, 4) + 5.513797E-16 * Math.Pow(m_dFrequency, 3) - 3.409576E-11 * Math.Pow(m_dFrequency, 2) - 5.928269E-06 * m_dFrequency + 1.0977120000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (1.119358E-33 * Math.Pow(m_dFrequency, 6) - 1.799768E-27 * Math.Pow(m_dFrequency, 5) + 1.215971E-21 * Math.Pow(m_dFrequency, 4) - 4.569610E-16 * Math.Pow(m_dFrequency, 3) + 1.047666E-10 * Math.Pow(m_dFrequency, 2) - 1.457642E-05 * m_dFrequency + 1.3006820000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (-7.470604E-29 * Math.Pow(m_dFrequency, 5) + 1.819228E-22 * Math.Pow(m_dFrequency, 4) - 1.674660E-16 * Math.Pow(m_dFrequency, 3) + 7.219372E-11 * Math.Pow(m_dFrequency, 2) - 1.504969E-05 * m_dFrequency + 1.5586250000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (1.792044E-29 * Math.Pow(m_dFrequency, 5) - 6.367595E-23 * Math.Pow(m_dFrequency, 4) + 8.783411E-17 * Math.Pow(m_dFrequency, 3) - 5.776379E-11 * Math.Pow(m_dFrequency, 2) + 1.731076E-05 * m_dFrequency - 1.5901880000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (-9.720328E-19 * Math.Pow(m_dFrequency, 3) + 2.840380E-12 * Math.Pow(m_dFrequency, 2) - 2.854783E-06 * m_dFrequency + 1.0140100000);
                }
                else if (m_dIRange == 0.00002)
                {
                    // Table for IRange 0.00002. Example at frequency 100.0, the top of (10, 100]:
                    // -7.414281E-09 × 10000 + 6.254651E-07 × 100 + 0.999393 ≈ 0.99938140. That
                    // lowers the magnitude by about 0.06 percent.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (-1.775387E-05 * m_dFrequency + 0.9994065000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (1.164639E-07 * Math.Pow(m_dFrequency, 2) - 6.714176E-07 * m_dFrequency + 0.9993922000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-7.414281E-09 * Math.Pow(m_dFrequency, 2) + 6.254651E-07 * m_dFrequency + 0.9993930000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (-1.208716E-09 * Math.Pow(m_dFrequency, 2) + 1.569081E-07 * m_dFrequency + 0.9993742000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (3.375459E-14 * Math.Pow(m_dFrequency, 3) - 1.507051E-09 * Math.Pow(m_dFrequency, 2) + 6.812487E-07 * m_dFrequency + 0.9991329000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (2.992036E-16 * Math.Pow(m_dFrequency, 3) + 1.867775E-10 * Math.Pow(m_dFrequency, 2) - 2.680854E-05 * m_dFrequency + 1.1397510000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (8.388387E-21 * Math.Pow(m_dFrequency, 4) - 3.558169E-15 * Math.Pow(m_dFrequency, 3) + 5.657917E-10 * Math.Pow(m_dFrequency, 2) - 3.983074E-05 * m_dFrequency + 1.2786680000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (4.886949E-33 * Math.Pow(m_dFrequency, 6) - 6.276670E-27 * Math.Pow(m_dFrequency, 5) + 3.327356E-21 * Math.Pow(m_dFrequency, 4) - 9.222261E-16 * Math.Pow(m_dFrequency, 3) + 1.363430E-10 * Math.Pow(m_dFrequency, 2) - 9.938740E-06 * m_dFrequency + 0.5119126000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (1.908169E-19 * Math.Pow(m_dFrequency, 3) + 7.111132E-13 * Math.Pow(m_dFrequency, 2) - 1.128799E-06 * m_dFrequency + 0.4315352000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-5.523167E-19 * Math.Pow(m_dFrequency, 3) + 1.398280E-12 * Math.Pow(m_dFrequency, 2) - 1.235545E-06 * m_dFrequency + 0.4081408000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (-1.607743E-19 * Math.Pow(m_dFrequency, 3) + 5.104220E-13 * Math.Pow(m_dFrequency, 2) - 5.741085E-07 * m_dFrequency + 0.2463198000);
                }
                else if (m_dIRange == 0.000002)
                {
                    // Table for IRange 0.000002. The (10000, 50000] band is a sixth-degree fit.
                    // Near 50000 its separate terms reach tens to hundreds yet sum to a factor
                    // near 1, so the result depends on that cancellation, and rounding any one
                    // coefficient shifts it far more than in the low bands.
                    if (m_dFrequency <= 1.0)
                        dData = m_dMagnitude * (7.243830E-05 * m_dFrequency + 0.9990607000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (-6.913379E-07 * Math.Pow(m_dFrequency, 2) + 1.003559E-05 * m_dFrequency + 0.9991647000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-2.618177E-09 * Math.Pow(m_dFrequency, 2) + 1.783993E-07 * m_dFrequency + 0.9991871000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (-2.025888E-09 * Math.Pow(m_dFrequency, 2) - 3.255703E-07 * m_dFrequency + 0.9992628000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (-1.329354E-15 * Math.Pow(m_dFrequency, 3) - 2.024234E-09 * Math.Pow(m_dFrequency, 2) + 5.554229E-07 * m_dFrequency + 0.9982398000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (-2.588721E-27 * Math.Pow(m_dFrequency, 6) + 5.920600E-22 * Math.Pow(m_dFrequency, 5) - 5.265396E-17 * Math.Pow(m_dFrequency, 4) + 2.263341E-12 * Math.Pow(m_dFrequency, 3) - 4.709532E-08 * Math.Pow(m_dFrequency, 2) + 4.077608E-04 * m_dFrequency + -0.3542674000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (-2.157555E-20 * Math.Pow(m_dFrequency, 4) + 7.723819E-15 * Math.Pow(m_dFrequency, 3) - 9.897106E-10 * Math.Pow(m_dFrequency, 2) + 4.898677E-05 * m_dFrequency + -0.1104885000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (7.267752E-34 * Math.Pow(m_dFrequency, 6) - 9.486914E-28 * Math.Pow(m_dFrequency, 5) + 5.662984E-22 * Math.Pow(m_dFrequency, 4) - 2.157494E-16 * Math.Pow(m_dFrequency, 3) + 5.912324E-11 * Math.Pow(m_dFrequency, 2) - 1.114946E-05 * m_dFrequency + 1.1502710000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (-3.357160E-18 * Math.Pow(m_dFrequency, 3) + 5.305503E-12 * Math.Pow(m_dFrequency, 2) - 2.915506E-06 * m_dFrequency + 0.6015063000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-3.717349E-19 * Math.Pow(m_dFrequency, 3) + 9.252360E-13 * Math.Pow(m_dFrequency, 2) - 8.078822E-07 * m_dFrequency + 0.2689234000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (1.163022E-19 * Math.Pow(m_dFrequency, 3) - 2.096716E-13 * Math.Pow(m_dFrequency, 2) + 6.179868E-08 * m_dFrequency + 0.0493552300);
                }
                else if ((m_dIRange == 0.0000002) || (m_dIRange == 0.00000002) || (m_dIRange == 0.000000002))
                {
                    // One table serves three range values: 0.0000002, 0.00000002 and 0.000000002
                    // all take this branch. It splits the lowest frequencies once more at 0.1,
                    // giving twelve bands. Frequency 0.1 lands in the first band: -0.0001291552 ×
                    // 0.1 + 1.003143 ≈ 1.00313008.
                    if (m_dFrequency <= 0.1)
                        dData = m_dMagnitude * (-0.0001291552 * m_dFrequency + 1.0031430000);
                    else if ((m_dFrequency > 0.1) && (m_dFrequency <= 1.0))
                        dData = m_dMagnitude * (3.820305E-05 * m_dFrequency + 0.9993384000);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dMagnitude * (-2.184473E-07 * Math.Pow(m_dFrequency, 2) - 3.390865E-06 * m_dFrequency + 0.9993989000);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dMagnitude * (-1.396920E-07 * Math.Pow(m_dFrequency, 2) - 1.690911E-07 * m_dFrequency + 0.9993895000);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dMagnitude * (-9.423018E-08 * Math.Pow(m_dFrequency, 2) - 3.443332E-05 * m_dFrequency + 1.0037090000);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dMagnitude * (-8.952537E-17 * Math.Pow(m_dFrequency, 4) + 1.406057E-12 * Math.Pow(m_dFrequency, 3) + 1.271967E-08 * Math.Pow(m_dFrequency, 2) - 2.709954E-04 * m_dFrequency + 1.1311240000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dMagnitude * (-1.027085E-28 * Math.Pow(m_dFrequency, 6) + 2.717049E-23 * Math.Pow(m_dFrequency, 5) - 2.722478E-18 * Math.Pow(m_dFrequency, 4) + 1.356603E-13 * Math.Pow(m_dFrequency, 3) - 4.086579E-09 * Math.Pow(m_dFrequency, 2) + 9.025872E-05 * m_dFrequency + -0.3970856000);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dMagnitude * (-1.375281E-20 * Math.Pow(m_dFrequency, 4) + 4.845898E-15 * Math.Pow(m_dFrequency, 3) - 5.966515E-10 * Math.Pow(m_dFrequency, 2) + 2.515106E-05 * m_dFrequency + 0.4359989000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dMagnitude * (2.370156E-33 * Math.Pow(m_dFrequency, 6) - 3.045265E-27 * Math.Pow(m_dFrequency, 5) + 1.664608E-21 * Math.Pow(m_dFrequency, 4) - 5.193715E-16 * Math.Pow(m_dFrequency, 3) + 1.060457E-10 * Math.Pow(m_dFrequency, 2) - 1.498799E-05 * m_dFrequency + 1.2754450000);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dMagnitude * (-3.274295E-18 * Math.Pow(m_dFrequency, 3) + 5.189390E-12 * Math.Pow(m_dFrequency, 2) - 2.859155E-06 * m_dFrequency + 0.5914453000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dMagnitude * (-3.914589E-19 * Math.Pow(m_dFrequency, 3) + 9.649502E-13 * Math.Pow(m_dFrequency, 2) - 8.302556E-07 * m_dFrequency + 0.2720129000);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dMagnitude * (-1.248474E-19 * Math.Pow(m_dFrequency, 3) + 3.371917E-13 * Math.Pow(m_dFrequency, 2) - 3.427963E-07 * m_dFrequency + 0.1472304000);
                }

                // The status stages run after the range table and multiply whatever it produced,
                // whether that value was corrected or raw. They act only above 1000.0 and up to
                // 1000000.0, so at or below 1000.0 a set bit changes nothing. Example, bit 16 at
                // frequency 2000: -4.103888E-12 × 4000000 + 4.420954E-08 × 2000 + 1.00021 ≈
                // 1.00028200.
                if ((m_uiStatus & 16u) != 0)
                {
                    // The status bands are coarser than the range bands: only (1000, 10000],
                    // (10000, 100000], (100000, 500000] and (500000, 1000000].
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData *= (-4.103888E-12 * Math.Pow(m_dFrequency, 2) + 4.420954E-08 * m_dFrequency + 1.0002100000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData *= (2.179586E-14 * Math.Pow(m_dFrequency, 2) - 2.700012E-08 * m_dFrequency + 1.0006240000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData *= (-1.535828E-13 * Math.Pow(m_dFrequency, 2) - 1.250848E-08 * m_dFrequency + 1.0013770000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData *= (-1.354691E-14 * Math.Pow(m_dFrequency, 2) - 1.484514E-07 * m_dFrequency + 1.0335730000);
                }
                // This test is independent of bit 16 because the four if statements are not
                // chained. Any mix of bits can be set, and each set bit contributes its own
                // factor. The stages only multiply, so their order changes the result by no more
                // than floating-point rounding.
                if ((m_uiStatus & 32u) != 0)
                {
                    // Example, bit 32 at frequency 10000.0, the top of the first band:
                    // -2.44756E-12 × 1E+08 + 2.943716E-08 × 10000 + 1.000279 ≈ 1.00032862.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData *= (-2.447560E-12 * Math.Pow(m_dFrequency, 2) + 2.943716E-08 * m_dFrequency + 1.0002790000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData *= (-9.366591E-13 * Math.Pow(m_dFrequency, 2) + 1.261196E-08 * m_dFrequency + 1.0004440000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData *= (-2.637435E-13 * Math.Pow(m_dFrequency, 2) - 1.700918E-07 * m_dFrequency + 1.0133200000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData *= (2.023409E-13 * Math.Pow(m_dFrequency, 2) - 6.194060E-07 * m_dFrequency + 1.1188360000);
                }
                // Bit 64 stage. With bits 16 and 64 both set at frequency 2000, the
                // range-corrected magnitude is multiplied by about 1.00028200 and then by
                // 1.316745E-12 × 4000000 + 7.871731E-09 × 2000 + 0.9998779 ≈ 0.99989891, a
                // combined factor of about 1.00018089.
                if ((m_uiStatus & 64u) != 0)
                {
                    // As in the other stages, a frequency above 1000000.0 matches none of these
                    // bands and leaves the value as it was.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData *= (1.316745E-12 * Math.Pow(m_dFrequency, 2) + 7.871731E-09 * m_dFrequency + 0.9998779000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData *= (1.194263E-13 * Math.Pow(m_dFrequency, 2) + 1.295647E-08 * m_dFrequency + 1.0001400000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData *= (2.203424E-13 * Math.Pow(m_dFrequency, 2) + 5.071849E-09 * m_dFrequency + 0.9996741000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData *= (7.292459E-14 * Math.Pow(m_dFrequency, 2) + 1.545753E-07 * m_dFrequency + 0.9627309000);
                }
                // Bit 128 stage, the last to run. Its top band is a cubic, while the other three
                // stages use quadratics there, so it is the only magnitude status stage with a
                // cubed-frequency term.
                if ((m_uiStatus & 128u) != 0)
                {
                    // Example at frequency 50000, inside (10000, 100000]: 1.022878E-12 × 2.5E+09 -
                    // 2.298467E-08 × 50000 + 1.00012 ≈ 1.00152796.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData *= (7.677762E-13 * Math.Pow(m_dFrequency, 2) + 8.479345E-09 * m_dFrequency + 0.9997711000);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData *= (1.022878E-12 * Math.Pow(m_dFrequency, 2) - 2.298467E-08 * m_dFrequency + 1.0001200000);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData *= (4.767827E-13 * Math.Pow(m_dFrequency, 2) + 1.125922E-07 * m_dFrequency + 0.9913375000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData *= (-8.028328E-19 * Math.Pow(m_dFrequency, 3) + 1.543976E-12 * Math.Pow(m_dFrequency, 2) - 3.605550E-07 * m_dFrequency + 1.0618150000);
                }

                // The value returned has had at most one range factor and up to four status
                // factors applied. Nothing clamps it or checks its sign or size.
                return (dData);
            }
        }

        /// <summary>
        /// Corrected phase. It works like Magnitude but additively: one range-and-band offset is
        /// subtracted, then one offset for each set status bit, so the total correction is the sum
        /// of the chosen offsets. A raw phase of zero therefore comes out as the negative of that
        /// sum, not as zero.
        /// </summary>
        public double Phase
        {
            get
            {
                // Seeded with the raw phase for the same reason as in Magnitude. Unmatched ranges,
                // and frequencies above the last band, fall through with no range offset.
                double dData = m_dPhase;

                // Uses the same IRange values and the same frequency bands as Magnitude. Any range
                // value that Magnitude corrects is corrected here too, and any value Magnitude
                // skips is skipped here.
                if (m_dIRange == 2.0)
                {
                    // The lowest band of every phase table subtracts the same line, -1.315111E-03
                    // × f + 2.284039E-03. Example at f = 1.0: the offset is 0.000968928, so a raw
                    // phase of 10 becomes 9.999031072.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (-2.113519E-04 * Math.Pow(m_dFrequency, 2) + 4.377798E-03 * m_dFrequency + -3.83365E-03);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (-1.14346E-09 * Math.Pow(m_dFrequency, 4) + 3.627644E-07 * Math.Pow(m_dFrequency, 3) - 3.780937E-05 * Math.Pow(m_dFrequency, 2) + 1.441906E-03 * m_dFrequency + 7.210606E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (3.199997E-08 * Math.Pow(m_dFrequency, 2) + 1.386253E-04 * m_dFrequency + 6.315565E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (-1.465640E-09 * Math.Pow(m_dFrequency, 2) + 2.024272E-04 * m_dFrequency - 2.417995E-02);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (-1.735645E-10 * Math.Pow(m_dFrequency, 2) + 1.599615E-04 * m_dFrequency + 2.951821E-01);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (-4.357485E-11 * Math.Pow(m_dFrequency, 2) + 1.501868E-04 * m_dFrequency + 4.452440E-01);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (-5.136626E-12 * Math.Pow(m_dFrequency, 2) + 1.448209E-04 * m_dFrequency + 5.745289E-01);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (-4.072735E-11 * Math.Pow(m_dFrequency, 2) + 1.599630E-04 * m_dFrequency + -9.056900E-01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-2.737269E-17 * Math.Pow(m_dFrequency, 3) + 8.268969E-11 * Math.Pow(m_dFrequency, 2) + 5.536801E-05 * m_dFrequency + 2.351162E+01);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-2.274000E-22 * Math.Pow(m_dFrequency, 4) + 5.431520E-16 * Math.Pow(m_dFrequency, 3) - 4.263104E-10 * Math.Pow(m_dFrequency, 2) + 2.440804E-04 * m_dFrequency - 5.089509E-01);
                }
                else if (m_dIRange == 0.2)
                {
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (2.844558E-05 * m_dFrequency + 6.607534E-04);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (8.676816E-05 * m_dFrequency + -3.618878E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (1.065366E-04 * m_dFrequency + -2.258910E-02);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (1.012276E-04 * m_dFrequency + 2.643105E-02);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (1.091464E-04 * m_dFrequency + -4.011374E-01);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (1.557052E-04 * m_dFrequency + -6.002102E+00);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (-1.663359E-11 * Math.Pow(m_dFrequency, 2) + 2.629593E-04 * m_dFrequency + -3.212063E+01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-2.512582E-10 * Math.Pow(m_dFrequency, 2) + 4.731162E-04 * m_dFrequency + -7.666165E+01);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-1.222872E-10 * Math.Pow(m_dFrequency, 2) + 2.744641E-04 * m_dFrequency + -1.780125E+00);
                }
                else if (m_dIRange == 0.02)
                {
                    // Table for IRange 0.02. Above 250000 the fits become quadratic. At f = 500000
                    // the offset is 9.176414E-11 × 2.5E+11 + 3.480787E-05 × 500000 + 6.117184 ≈
                    // 46.46, far larger than the fractions of a unit subtracted in the low bands.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (2.111857E-05 * m_dFrequency + -1.120926E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (6.459594E-05 * m_dFrequency + -4.726942E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (8.459240E-05 * m_dFrequency + -2.651733E-02);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (7.986806E-05 * m_dFrequency + 2.373463E-02);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (8.050641E-05 * m_dFrequency + -8.672859E-03);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (8.448655E-05 * m_dFrequency + -4.894313E-01);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (9.176414E-11 * Math.Pow(m_dFrequency, 2) + 3.480787E-05 * m_dFrequency + 6.117184E+00);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (1.971460E-10 * Math.Pow(m_dFrequency, 2) + -6.737512E-05 * m_dFrequency + 3.027523E+01);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (3.629923E-11 * Math.Pow(m_dFrequency, 2) + 1.823882E-04 * m_dFrequency + -6.518470E+01);
                }
                else if (m_dIRange == 0.002)
                {
                    // Table for IRange 0.002. The (500000, 750000] band is a quartic whose terms
                    // reach thousands near 600000 yet sum to a little over a hundred, so the
                    // offset there comes from differences of large numbers and is sensitive to
                    // coefficient precision.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (1.295114E-04 * m_dFrequency + -1.069614E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (1.736374E-04 * m_dFrequency + -3.633124E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (1.939461E-04 * m_dFrequency + -2.406908E-02);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (1.837745E-04 * m_dFrequency + 1.001933E-01);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (1.744492E-04 * m_dFrequency + 5.930675E-01);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (1.593545E-04 * m_dFrequency + 2.252762E+00);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (5.408988E-16 * Math.Pow(m_dFrequency, 3) + -1.826939E-10 * Math.Pow(m_dFrequency, 2) + 1.292092E-04 * m_dFrequency + 1.238433E+01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (5.417256E-21 * Math.Pow(m_dFrequency, 4) + -1.527348E-14 * Math.Pow(m_dFrequency, 3) + 1.531223E-08 * Math.Pow(m_dFrequency, 2) - 6.165286E-03 * m_dFrequency + 9.246533E+02);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-3.916857E-10 * Math.Pow(m_dFrequency, 2) + 7.712835E-04 * m_dFrequency + -1.757725E+02);
                }
                else if (m_dIRange == 0.0002)
                {
                    // Table for IRange 0.0002. Its (50000, 100000] band is a plain line, while the
                    // bands on either side are higher-degree fits. Changing a band's degree
                    // affects only that one else-if line.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (9.121857E-04 * m_dFrequency + -1.755846E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (9.525145E-04 * m_dFrequency + -3.917154E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (9.616897E-04 * m_dFrequency + 2.847658E-04);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (-4.870882E-09 * Math.Pow(m_dFrequency, 2) + 1.055128E-03 * m_dFrequency + -4.887688E-01);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (3.576429E-04 * m_dFrequency + 2.291641E+01);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (-1.125030E-20 * Math.Pow(m_dFrequency, 4) + 1.168673E-14 * Math.Pow(m_dFrequency, 3) - 4.142969E-09 * Math.Pow(m_dFrequency, 2) + 7.749028E-04 * m_dFrequency + 1.238431E+01);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (2.044626E-22 * Math.Pow(m_dFrequency, 4) + -1.946358E-15 * Math.Pow(m_dFrequency, 3) + 2.136060E-09 * Math.Pow(m_dFrequency, 2) - 5.288424E-04 * m_dFrequency + 113.7205000000);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-1.758495E-22 * Math.Pow(m_dFrequency, 4) + 9.603060E-16 * Math.Pow(m_dFrequency, 3) - 1.755526E-09 * Math.Pow(m_dFrequency, 2) + 1.353799E-03 * m_dFrequency + -1.939119E+02);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-1.331290E-10 * Math.Pow(m_dFrequency, 2) + 2.506752E-04 * m_dFrequency + 6.993774E+01);
                }
                else if (m_dIRange == 0.00002)
                {
                    // Table for IRange 0.00002. Example at f = 100: 2.816619E-03 × 100 -
                    // 2.461384E-03 ≈ 0.27920, so a raw phase of -45 becomes about -45.2792.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (2.816619E-03 * m_dFrequency + -2.461384E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (2.903542E-03 * m_dFrequency + -5.202386E-03);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (2.684481E-03 * m_dFrequency + 5.064311E-01);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (-2.916281E-08 * Math.Pow(m_dFrequency, 2) + 2.564572E-03 * m_dFrequency + 5.321325E+00);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (-1.866116E-18 * Math.Pow(m_dFrequency, 4) + 6.669470E-13 * Math.Pow(m_dFrequency, 3) - 8.169592E-08 * Math.Pow(m_dFrequency, 2) + 3.847045E-03 * m_dFrequency + -7.264561E-01);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (3.222290E-20 * Math.Pow(m_dFrequency, 4) + -3.225461E-14 * Math.Pow(m_dFrequency, 3) + 1.155872E-08 * Math.Pow(m_dFrequency, 2) - 1.430844E-03 * m_dFrequency + 1.042712E+02);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (6.544711E-16 * Math.Pow(m_dFrequency, 3) + -1.225259E-09 * Math.Pow(m_dFrequency, 2) + 8.122735E-04 * m_dFrequency + -4.559484E+01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-9.959409E-11 * Math.Pow(m_dFrequency, 2) + 1.755046E-04 * m_dFrequency + 7.246842E+01);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-7.769204E-11 * Math.Pow(m_dFrequency, 2) + 1.441524E-04 * m_dFrequency + 8.326911E+01);
                }
                else if (m_dIRange == 0.000002)
                {
                    // Table for IRange 0.000002. From 0.002 downward, the (10, 100] slope grows as
                    // the range value shrinks: 1.295114E-04, 9.121857E-04, 2.816619E-03, then
                    // 3.514215E-03 here. At f = 100, smaller ranges therefore receive larger
                    // offsets.
                    if (m_dFrequency <= 1.0)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (3.514215E-03 * m_dFrequency + -2.141640E-03);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (3.519548E-03 * m_dFrequency + 9.605134E-04);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (-3.045840E-08 * Math.Pow(m_dFrequency, 2) + 3.720974E-03 * m_dFrequency + -2.829434E-01);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (1.658714E-25 * Math.Pow(m_dFrequency, 6) + -2.863816E-20 * Math.Pow(m_dFrequency, 5) + 1.612772E-15 * Math.Pow(m_dFrequency, 4) - 2.243648E-11 * Math.Pow(m_dFrequency, 3) - 7.391847E-07 * Math.Pow(m_dFrequency, 2) + 2.128113E-02 * m_dFrequency + -9.439128E+01);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (-1.389131E-18 * Math.Pow(m_dFrequency, 4) + 5.633350E-13 * Math.Pow(m_dFrequency, 3) - 8.870435E-08 * Math.Pow(m_dFrequency, 2) + 6.962531E-03 * m_dFrequency + -1.521348E+02);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (-2.241139E-20 * Math.Pow(m_dFrequency, 4) + 2.190051E-14 * Math.Pow(m_dFrequency, 3) - 8.473136E-09 * Math.Pow(m_dFrequency, 2) + 1.679181E-03 * m_dFrequency + -2.139720E+01);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (4.156645E-16 * Math.Pow(m_dFrequency, 3) + -6.874643E-10 * Math.Pow(m_dFrequency, 2) + 4.066907E-04 * m_dFrequency + 5.813027E+01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-4.027687E-11 * Math.Pow(m_dFrequency, 2) + 7.313565E-05 * m_dFrequency + 1.149934E+02);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-9.109053E-11 * Math.Pow(m_dFrequency, 2) + 1.503922E-04 * m_dFrequency + 8.604982E+01);
                }
                else if ((m_dIRange == 0.0000002) || (m_dIRange == 0.00000002) || (m_dIRange == 0.000000002))
                {
                    // Shared by the three smallest range values. Its two lowest bands subtract the
                    // same line, so for phase the split at 0.1 gives the same result on either
                    // side; only Magnitude uses different fits there.
                    if (m_dFrequency <= 0.1)
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 0.1) && (m_dFrequency <= 1.0))
                        dData = m_dPhase - (-1.315111E-03 * m_dFrequency + 2.284039E-03);
                    else if ((m_dFrequency > 1.0) && (m_dFrequency <= 10.0))
                        dData = m_dPhase - (7.208978E-05 * m_dFrequency + -1.869673E-04);
                    else if ((m_dFrequency > 10.0) && (m_dFrequency <= 100.0))
                        dData = m_dPhase - (2.875881E-02 * m_dFrequency + -8.155302E-04);
                    else if ((m_dFrequency > 100.0) && (m_dFrequency <= 1000.0))
                        dData = m_dPhase - (-3.705603E-06 * Math.Pow(m_dFrequency, 2) + 3.038626E-02 * m_dFrequency + -1.634438E-01);
                    else if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData = m_dPhase - (-1.465868E-21 * Math.Pow(m_dFrequency, 6) + 4.667555E-17 * Math.Pow(m_dFrequency, 5) - 5.038799E-13 * Math.Pow(m_dFrequency, 4) + 2.290350E-09 * Math.Pow(m_dFrequency, 3) - 8.021291E-06 * Math.Pow(m_dFrequency, 2) + 3.104666E-02 * m_dFrequency + 1.925041E+00);
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 50000.0))
                        dData = m_dPhase - (1.745463E-25 * Math.Pow(m_dFrequency, 6) + -3.927946E-20 * Math.Pow(m_dFrequency, 5) + 3.525715E-15 * Math.Pow(m_dFrequency, 4) - 1.610919E-10 * Math.Pow(m_dFrequency, 3) + 3.939674E-06 * Math.Pow(m_dFrequency, 2) - 4.679540E-02 * m_dFrequency + 1.725101E+02);
                    else if ((m_dFrequency > 50000.0) && (m_dFrequency <= 100000.0))
                        dData = m_dPhase - (-9.777293E-19 * Math.Pow(m_dFrequency, 4) + 4.148516E-13 * Math.Pow(m_dFrequency, 3) - 6.938577E-08 * Math.Pow(m_dFrequency, 2) + 5.919669E-03 * m_dFrequency + -1.359119E+02);
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 250000.0))
                        dData = m_dPhase - (-2.166575E-20 * Math.Pow(m_dFrequency, 4) + 2.152813E-14 * Math.Pow(m_dFrequency, 3) - 8.478818E-09 * Math.Pow(m_dFrequency, 2) + 1.705744E-03 * m_dFrequency + -2.598791E+01);
                    else if ((m_dFrequency > 250000.0) && (m_dFrequency <= 500000.0))
                        dData = m_dPhase - (4.210750E-16 * Math.Pow(m_dFrequency, 3) - 6.959599E-10 * Math.Pow(m_dFrequency, 2) + 4.116331E-04 * m_dFrequency + 5.613590E+01);
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 750000.0))
                        dData = m_dPhase - (-2.798869E-11 * Math.Pow(m_dFrequency, 2) + 5.794849E-05 * m_dFrequency + 1.184942E+02);
                    else if ((m_dFrequency > 750000.0) && (m_dFrequency <= 1000000.0))
                        dData = m_dPhase - (-5.427160E-11 * Math.Pow(m_dFrequency, 2) + 9.459306E-05 * m_dFrequency + 1.058868E+02);
                }

                // The status offsets follow the range offset and act only in (1000, 1000000],
                // using the same four bands as the magnitude stages. Each is subtracted, so a
                // positive polynomial lowers the phase. Example, bit 16 at 2000: 4.877173E-06 ×
                // 2000 - 2.884118E-03 = 0.006870228.
                if ((m_uiStatus & 16u) != 0)
                {
                    // C# evaluates the whole right-hand side before the -= takes place. In the
                    // cubic and quadratic bands below, every term is therefore subtracted
                    // together, not only the first one.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData -= 4.877173E-06 * m_dFrequency + -2.884118E-03;
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData -= 2.62568E-06 * m_dFrequency + 2.333623E-02;
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData -= -5.69937E-18 * Math.Pow(m_dFrequency, 3) - 1.68609E-12 * Math.Pow(m_dFrequency, 2) + 3.876554E-06 * m_dFrequency + -0.09098895;
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData -= -1.272525E-11 * Math.Pow(m_dFrequency, 2) + 0.00001050368 * m_dFrequency + -1.343994;
                }
                // Not chained to the bit 16 test, so with several bits set the offsets add up.
                // Example, bits 16 and 32 at 2000: 0.006870228 plus 2.024667E-05 × 2000 -
                // 2.263818E-03 = 0.038229522, about 0.0451 subtracted in total.
                if ((m_uiStatus & 32u) != 0)
                {
                    // Example at 20000, inside (10000, 100000]: 2.009583E-05 × 20000 +
                    // 1.270461E-03 ≈ 0.40319, and the phase is lowered by that amount.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData -= 2.024667E-05 * m_dFrequency + -2.263818E-03;
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData -= 2.009583E-05 * m_dFrequency + 1.270461E-03;
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData -= -1.019461E-17 * Math.Pow(m_dFrequency, 3) - 1.829229E-11 * Math.Pow(m_dFrequency, 2) + 2.217268E-05 * m_dFrequency + -0.0192814;
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData -= -3.163173E-11 * Math.Pow(m_dFrequency, 2) + 0.00002710596 * m_dFrequency + -0.4591412;
                }
                // Bit 64 stage. Its low-band polynomial is negative, so the subtraction raises the
                // phase: at 2000 it gives -6.166443E-06 × 2000 - 3.828421E-03 ≈ -0.016161, which
                // adds about 0.0162.
                if ((m_uiStatus & 64u) != 0)
                {
                    // In (10000, 100000] the constant -2.111284E-22 is many orders below the
                    // linear term at any frequency in the band, so the offset is effectively
                    // proportional to frequency.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData -= -6.166443E-06 * m_dFrequency + -3.828421E-03;
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData -= -4.983367E-06 * m_dFrequency + -2.111284E-22;
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData -= 1.173489E-17 * Math.Pow(m_dFrequency, 3) - 2.061784E-12 * Math.Pow(m_dFrequency, 2) - 5.063704E-06 * m_dFrequency + -0.00144165;
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData -= 1.735648E-11 * Math.Pow(m_dFrequency, 2) - 0.00001606834 * m_dFrequency + 2.076552;
                }
                // Runs whether or not the earlier stages matched. Each status test reads
                // m_uiStatus on its own, so no stage depends on the outcome of another.
                if ((m_uiStatus & 128u) != 0)
                {
                    // Example at 50000, inside (10000, 100000]: -2.091294E-05 × 50000 +
                    // 2.074699E-03 ≈ -1.04357, so the phase rises by about 1.04.
                    if ((m_dFrequency > 1000.0) && (m_dFrequency <= 10000.0))
                        dData -= -2.037677E-05 * m_dFrequency + -2.758802E-03;
                    else if ((m_dFrequency > 10000.0) && (m_dFrequency <= 100000.0))
                        dData -= -2.091294E-05 * m_dFrequency + 2.074699E-03;
                    else if ((m_dFrequency > 100000.0) && (m_dFrequency <= 500000.0))
                        dData -= 1.353925E-17 * Math.Pow(m_dFrequency, 3) + 1.640729E-11 * Math.Pow(m_dFrequency, 2) - 2.211460E-05 * m_dFrequency - 0.06474097;
                    else if ((m_dFrequency > 500000.0) && (m_dFrequency <= 1000000.0))
                        dData -= 3.428794E-11 * Math.Pow(m_dFrequency, 2) - 2.957971E-05 * m_dFrequency + 0.9030703;
                }

                // The phase is returned without being wrapped into any fixed interval. The large
                // offsets in the upper bands can therefore move it well away from the raw value.
                return (dData);
			}
		}

        /// <summary>
        /// Real part of the corrected value: Magnitude × cos(Phase) once the phase has been turned
        /// into radians. Each read runs both full correction chains.
        /// </summary>
        public double Real
        {
            get
            {
                // Dividing by 57.295779, about 180/π, turns degrees into the radians that Math.Cos
                // expects. Example: Magnitude 2 and Phase 60 give 2 × cos(1.0472) ≈ 1.0.
                return (Magnitude * Math.Cos(Phase / 57.295779));
            }
        }

        /// <summary>
        /// Imaginary part, the sine counterpart of Real. Together they give the rectangular form,
        /// and Real² + Imaginary² equals Magnitude² up to rounding.
        /// </summary>
        public double Imaginary
        {
            get
            {
                // Uses the same degree-to-radian divisor as Real so the two parts describe the
                // same angle. With Magnitude 2 and Phase 60 this gives 2 × sin(1.0472) ≈ 1.732.
                return (Magnitude * Math.Sin(Phase / 57.295779));
            }
        }
    }
}
