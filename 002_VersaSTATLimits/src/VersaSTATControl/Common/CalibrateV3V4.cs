/*
 * Turns a stored magnitude and phase reading into corrected values, using piecewise polynomial
 * fits chosen by current range and frequency. The constructor only stores its five inputs, and
 * every correction is worked out again on each read of Magnitude or Phase, so nothing in this
 * class changes the stored fields after construction. Magnitude is multiplied by a
 * range-and-frequency factor, then by one more factor for each of status bits 16, 32, 64 and 128
 * that is set. Phase follows the same path but subtracts offsets instead of multiplying. Real and
 * Imaginary read both corrected properties and treat the phase as degrees when projecting onto the
 * two axes.
 */
using System;

namespace VersaSTATControl
{
    // This class defines a single calibration point and creates an external version of
    // the calibrated value.  Currently the m_dMagnitude and m_dPhase can be calibrated.
    class CalibrateV3V4
    {
        // This variable holds the internal calibrated value of m_dMagnitude and m_dPhase.
        protected double m_dMagnitude;
        /// <summary>
        /// Phase as passed to the constructor. Phase subtracts offsets from it, and Real and
        /// Imaginary treat the corrected result as degrees.
        /// </summary>
        protected double m_dPhase;
        /// <summary>
        /// Selects which polynomial segment applies. Segments exclude their lower bound and include
        /// their upper bound, so a frequency of exactly 10 uses the segment above 1 and up to 10,
        /// not the one above 10. A frequency above 1,000,000, or NaN, matches no segment, and the
        /// stored values then get no range correction.
        /// </summary>
        protected double m_dFrequency;
        /// <summary>
        /// Range key that picks the block of polynomials. It is compared with exact double equality
        /// against the literals 2.0, 0.2, 0.02, 0.002, 0.0002, 0.00002, 0.000002, and the three
        /// smallest values, which share one block. Any other value matches no block, so only the
        /// status-bit corrections can change the result.
        /// </summary>
        protected double m_dIRange;
        /// <summary>
        /// Status flags. Only bits 16, 32, 64 and 128 are read here, each one independently. A
        /// status of 48, for example, sets bits 16 and 32, so both of their corrections apply in
        /// turn. All other bits have no effect in this class.
        /// </summary>
        protected uint m_uiStatus;



        // This constructor can be called passing either an external or internal calibrated
        // value. It saves the value as the internal value.
        public CalibrateV3V4(double dMagnitude,
                                double dPhase,
                                double dFrequency,
                                double dIRange,
                                uint uiStatus)
        {
            // Save the parameters
            m_dMagnitude = dMagnitude;
            // Stored as given, with no check or conversion. The correction happens only when
            // Magnitude or Phase is read, so the same object can be read many times without the
            // correction piling up.
            m_dPhase = dPhase;
            // Stored as given. A zero or negative frequency has no lower bound to fail, so it
            // falls into the first segment of every range block, the one up to and including 1.
            m_dFrequency = dFrequency;
            // Stored without rounding or snapping to a nearby value, so callers must pass one of
            // the exact literal range values the properties compare against.
            m_dIRange = dIRange;
            // Stored unmasked. The properties test single bits with bitwise AND, so extra bits in
            // the value do no harm.
            m_uiStatus = uiStatus;
        }


        /// <summary>
        /// Corrected magnitude: the stored magnitude times a range-and-frequency factor, times one
        /// factor for each set status bit among 16, 32, 64 and 128. Real and Imaginary read this
        /// property, so any change to the factors also changes those two results.
        /// </summary>
        public double Magnitude
        {
            // Computed fresh on every read, with up to a few Math.Pow calls per stage and no
            // caching. Reading the property twice gives the same value, because the fields are
            // left unchanged.
            get
            {
                // Starts from the stored magnitude. If the range matches no block, or the
                // frequency matches no segment, this value passes on to the status-bit stage with
                // no range factor applied.
                double dReturn = m_dMagnitude;

                #region Magnitude Calibration
                // Range 2.0 block. For example, a frequency of 0.5 takes the first branch: the
                // factor is -0.000006470036 × 0.5 + 1.004445 = 1.0044418, so a stored magnitude of
                // 100 reads back as about 100.44418.
                if (m_dIRange == 2.0)
                {
                    // The first branch has no lower bound, so it also covers zero and negative
                    // frequencies. Later branches repeat the lower-bound test that the earlier
                    // branches already rule out, so their order could change without changing
                    // results, but the boundaries themselves must not overlap or leave gaps.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (-0.000006470036 * m_dFrequency + 1.004445);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (-3.526515E-08 * Math.Pow(m_dFrequency, 3) + -6.004834E-07 * Math.Pow(m_dFrequency, 2) + -2.709481E-05 * m_dFrequency + 1.004461);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-2.094639E-09 * Math.Pow(m_dFrequency, 3) + 5.51556E-07 * Math.Pow(m_dFrequency, 2) + -0.00004950015 * m_dFrequency + 1.004524);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (-2.431513E-10 * Math.Pow(m_dFrequency, 2) + 7.26848E-07 * m_dFrequency + 1.002896);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (6.484557E-27 * Math.Pow(m_dFrequency, 6) + -2.067573E-22 * Math.Pow(m_dFrequency, 5) + 2.106274E-18 * Math.Pow(m_dFrequency, 4) + -2.409327E-15 * Math.Pow(m_dFrequency, 3) + -1.024061E-10 * Math.Pow(m_dFrequency, 2) + 3.392493E-07 * m_dFrequency + 1.003163);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (-4.610963E-17 * Math.Pow(m_dFrequency, 3) + 8.898526E-12 * Math.Pow(m_dFrequency, 2) + -6.195591E-07 * m_dFrequency + 1.005631);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-8.184671E-18 * Math.Pow(m_dFrequency, 3) + 2.313162E-12 * Math.Pow(m_dFrequency, 2) + -2.929182E-07 * m_dFrequency + 0.9997489);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (-5.681817E-13 * Math.Pow(m_dFrequency, 2) + 0.00000005440311 * m_dFrequency + 0.9856906);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (-7.231209E-25 * Math.Pow(m_dFrequency, 4) + 3.077756E-18 * Math.Pow(m_dFrequency, 3) + -2.676497E-12 * Math.Pow(m_dFrequency, 2) + 0.0000005696939 * m_dFrequency + 0.9434665);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (-1.599188E-24 * Math.Pow(m_dFrequency, 4) + 4.825178E-18 * Math.Pow(m_dFrequency, 3) + -3.94192E-12 * Math.Pow(m_dFrequency, 2) + 9.530095E-07 * m_dFrequency + 0.9043242);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (4.488415E-24 * Math.Pow(m_dFrequency, 4) + -1.480972E-17 * Math.Pow(m_dFrequency, 3) + 1.95919E-11 * Math.Pow(m_dFrequency, 2) + -1.146561E-05 * m_dFrequency + 3.338037);
                }
                else if (m_dIRange == 0.2)
                {
                    // Range 0.2 block, with the same eleven frequency segments as the 2.0 block
                    // but its own coefficients. Each factor multiplies the stored magnitude
                    // directly; the segments are not chained together.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (-0.00002634107 * m_dFrequency + 0.9998469);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (-1.113097E-07 * Math.Pow(m_dFrequency, 2) + -8.184595E-07 * m_dFrequency + 0.9998158);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (8.518045E-09 * Math.Pow(m_dFrequency, 2) + -1.669803E-06 * m_dFrequency + 0.9997959);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (1.549601E-10 * Math.Pow(m_dFrequency, 2) + 0.0000001000001 * m_dFrequency + 0.9996963);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (-2.143903E-19 * Math.Pow(m_dFrequency, 4) + 7.289779E-15 * Math.Pow(m_dFrequency, 3) + -9.163009E-11 * Math.Pow(m_dFrequency, 2) + 4.639191E-07 * m_dFrequency + 0.9995986);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (7.527259E-20 * Math.Pow(m_dFrequency, 3) + -4.881473E-15 * Math.Pow(m_dFrequency, 2) + -5.01129E-08 * m_dFrequency + 1.000717);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-2.065907E-13 * Math.Pow(m_dFrequency, 2) + -2.77687E-08 * m_dFrequency + 1.000125);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (-1.917188E-13 * Math.Pow(m_dFrequency, 2) + -3.423735E-08 * m_dFrequency + 1.000645);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (4.621104E-19 * Math.Pow(m_dFrequency, 3) + -5.19926E-13 * Math.Pow(m_dFrequency, 2) + 4.292405E-08 * m_dFrequency + 0.9945544);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (3.283191E-37 * Math.Pow(m_dFrequency, 6) + -4.529389E-30 * Math.Pow(m_dFrequency, 5) + 1.192828E-23 * Math.Pow(m_dFrequency, 4) + -1.31818E-17 * Math.Pow(m_dFrequency, 3) + 7.390478E-12 * Math.Pow(m_dFrequency, 2) + -2.243652E-06 * m_dFrequency + 1.256722);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (-2.93407E-34 * Math.Pow(m_dFrequency, 6) + 1.418345E-27 * Math.Pow(m_dFrequency, 5) + -2.843912E-21 * Math.Pow(m_dFrequency, 4) + 3.02633E-15 * Math.Pow(m_dFrequency, 3) + -1.801619E-09 * Math.Pow(m_dFrequency, 2) + 0.0005685371 * m_dFrequency + -73.32574);
                }
                else if (m_dIRange == 0.02)
                {
                    // Range 0.02 block. A frequency of exactly 10 takes the segment above 1 and up
                    // to 10: -6.876656E-07 × 100 + 0.000008830961 × 10 + 1.000531 = 1.0005505, so
                    // a stored magnitude of 2 reads back as about 2.0011011.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (0.00003840935 * m_dFrequency + 1.000468);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (-6.876656E-07 * Math.Pow(m_dFrequency, 2) + 0.000008830961 * m_dFrequency + 1.000531);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-3.570879E-09 * Math.Pow(m_dFrequency, 2) + 7.982087E-07 * m_dFrequency + 1.000534);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (1.529718E-10 * Math.Pow(m_dFrequency, 2) + 0.0000001093993 * m_dFrequency + 1.00055);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (4.470802E-27 * Math.Pow(m_dFrequency, 6) + -1.625492E-22 * Math.Pow(m_dFrequency, 5) + 2.038277E-18 * Math.Pow(m_dFrequency, 4) + -7.922959E-15 * Math.Pow(m_dFrequency, 3) + -3.544734E-11 * Math.Pow(m_dFrequency, 2) + 3.880552E-07 * m_dFrequency + 1.00048);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (5.461519E-18 * Math.Pow(m_dFrequency, 3) + -8.132639E-13 * Math.Pow(m_dFrequency, 2) + 0.00000002376722 * m_dFrequency + 1.001328);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (8.532739E-14 * Math.Pow(m_dFrequency, 2) + -2.661866E-08 * m_dFrequency + 1.002289);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (1.482224E-24 * Math.Pow(m_dFrequency, 4) + -1.001272E-18 * Math.Pow(m_dFrequency, 3) + 3.697768E-13 * Math.Pow(m_dFrequency, 2) + -6.01164E-08 * m_dFrequency + 1.00363);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (5.425587E-19 * Math.Pow(m_dFrequency, 3) + -3.090259E-13 * Math.Pow(m_dFrequency, 2) + 8.544346E-08 * m_dFrequency + 0.9914359);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (1.151763E-18 * Math.Pow(m_dFrequency, 3) + -1.319729E-12 * Math.Pow(m_dFrequency, 2) + 6.376077E-07 * m_dFrequency + 0.892296);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (2.033879E-18 * Math.Pow(m_dFrequency, 3) + -3.35464E-12 * Math.Pow(m_dFrequency, 2) + 0.000002184269 * m_dFrequency + 0.5050605);
                }
                else if (m_dIRange == 0.002)
                {
                    // Range 0.002 block. In the top segments the individual terms are large and
                    // almost cancel. At 1,000,000 the last segment's terms are about 38.99,
                    // -100.08, 81.66 and -19.89, which sum to a factor near 0.683. Small edits to
                    // any one coefficient can therefore shift the factor a great deal.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (0.00003628089 * m_dFrequency + 0.9993977);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (-2.427017E-07 * Math.Pow(m_dFrequency, 2) + 0.000003640268 * m_dFrequency + 0.9994451);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-1.11559E-08 * Math.Pow(m_dFrequency, 2) + 0.000001620399 * m_dFrequency + 0.999442);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (1.553035E-10 * Math.Pow(m_dFrequency, 2) + 7.653885E-08 * m_dFrequency + 0.9994645);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (-2.943268E-19 * Math.Pow(m_dFrequency, 4) + 9.162086E-15 * Math.Pow(m_dFrequency, 3) + -1.04764E-10 * Math.Pow(m_dFrequency, 2) + 5.165293E-07 * m_dFrequency + 0.9993006);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (-1.242026E-22 * Math.Pow(m_dFrequency, 4) + 3.514355E-17 * Math.Pow(m_dFrequency, 3) + -2.853229E-12 * Math.Pow(m_dFrequency, 2) + 0.00000003040763 * m_dFrequency + 1.000136);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (6.667178E-18 * Math.Pow(m_dFrequency, 3) + -9.27548E-14 * Math.Pow(m_dFrequency, 2) + -9.551977E-08 * m_dFrequency + 1.002282);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (1.780977E-12 * Math.Pow(m_dFrequency, 2) + -2.608997E-07 * m_dFrequency + 1.006765);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (-1.382639E-18 * Math.Pow(m_dFrequency, 3) + 3.843418E-12 * Math.Pow(m_dFrequency, 2) + -1.099187E-06 * m_dFrequency + 1.107634);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (1.475389E-28 * Math.Pow(m_dFrequency, 5) + -4.155426E-22 * Math.Pow(m_dFrequency, 4) + 4.29997E-16 * Math.Pow(m_dFrequency, 3) + -2.02646E-10 * Math.Pow(m_dFrequency, 2) + 0.00004381323 * m_dFrequency + -2.290098);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (3.899223E-17 * Math.Pow(m_dFrequency, 3) + -1.000773E-10 * Math.Pow(m_dFrequency, 2) + 0.00008165603 * m_dFrequency + -19.88766);
                }
                else if (m_dIRange == 0.0002)
                {
                    // Range 0.0002 block. At a frequency of 100 the segment above 10 and up to 100
                    // gives -4.840275E-09 × 10000 + 9.855336E-07 × 100 + 0.9996756 = 0.9997258, a
                    // reduction of about 0.027 percent.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (-0.00008753112 * m_dFrequency + 0.9998317);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (0.000001870350 * Math.Pow(m_dFrequency, 2) + -0.00002230364 * m_dFrequency + 0.9997331);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-4.840275E-09 * Math.Pow(m_dFrequency, 2) + 9.855336E-07 * m_dFrequency + 0.9996756);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (1.770946E-10 * Math.Pow(m_dFrequency, 2) + 0.00000002736256 * m_dFrequency + 0.9997084);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (1.689225E-15 * Math.Pow(m_dFrequency, 3) + -5.255618E-11 * Math.Pow(m_dFrequency, 2) + 0.0000003230915 * m_dFrequency + 0.9996794);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (1.636698E-16 * Math.Pow(m_dFrequency, 3) + -1.657702E-11 * Math.Pow(m_dFrequency, 2) + 7.927542E-08 * m_dFrequency + 1.000095);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-7.12774E-22 * Math.Pow(m_dFrequency, 4) + 3.026005E-16 * Math.Pow(m_dFrequency, 3) + -2.703495E-11 * Math.Pow(m_dFrequency, 2) + 0.0000004409107 * m_dFrequency + 0.9952646);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (1.540573E-32 * Math.Pow(m_dFrequency, 6) + -5.864609E-27 * Math.Pow(m_dFrequency, 5) + -2.796308E-21 * Math.Pow(m_dFrequency, 4) + 1.728925E-15 * Math.Pow(m_dFrequency, 3) + -3.026381E-10 * Math.Pow(m_dFrequency, 2) + 0.00002304910 * m_dFrequency + 0.3172257);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (1.228327E-27 * Math.Pow(m_dFrequency, 5) + -2.780423E-21 * Math.Pow(m_dFrequency, 4) + 2.448104E-15 * Math.Pow(m_dFrequency, 3) + -1.036217E-09 * Math.Pow(m_dFrequency, 2) + 0.0002051815 * m_dFrequency + -13.84102);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (-1.664081E-29 * Math.Pow(m_dFrequency, 5) + 6.544598E-23 * Math.Pow(m_dFrequency, 4) + -1.035777E-16 * Math.Pow(m_dFrequency, 3) + 8.317868E-11 * Math.Pow(m_dFrequency, 2) + -0.00003446699 * m_dFrequency + 6.123963);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (-1.203934E-18 * Math.Pow(m_dFrequency, 3) + 3.560083E-12 * Math.Pow(m_dFrequency, 2) + -0.000003677951 * m_dFrequency + 1.387188);
                }
                else if (m_dIRange == 0.00002)
                {
                    // Range 0.00002 block. Neighbouring segments are separate fits and are not
                    // forced to meet. At 1 the first segment gives 0.9994658, while just above 1
                    // the next gives about 0.9994670, a step of roughly 1.2E-06 in the factor.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (0.000029802 * m_dFrequency + 0.999436);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (-4.70406E-07 * Math.Pow(m_dFrequency, 2) + 0.000008053023 * m_dFrequency + 0.9994594);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-6.862619E-09 * Math.Pow(m_dFrequency, 2) + 0.000001323960 * m_dFrequency + 0.9994675);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (-2.034722E-11 * Math.Pow(m_dFrequency, 2) + -0.00000003414210 * m_dFrequency + 0.9995176);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (2.981708E-15 * Math.Pow(m_dFrequency, 3) + -2.590143E-10 * Math.Pow(m_dFrequency, 2) + 0.0000003056422 * m_dFrequency + 0.9994504);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (2.024903E-15 * Math.Pow(m_dFrequency, 3) + -2.272251E-10 * Math.Pow(m_dFrequency, 2) + -8.876438E-08 * m_dFrequency + 1.001362);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-1.102673E-20 * Math.Pow(m_dFrequency, 4) + 2.664305E-15 * Math.Pow(m_dFrequency, 3) + -1.306383E-10 * Math.Pow(m_dFrequency, 2) + -0.000009030076 * m_dFrequency + 1.19482);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (4.057526E-32 * Math.Pow(m_dFrequency, 6) + -4.794618E-26 * Math.Pow(m_dFrequency, 5) + 2.234755E-20 * Math.Pow(m_dFrequency, 4) + -5.146152E-15 * Math.Pow(m_dFrequency, 3) + 5.96116E-10 * Math.Pow(m_dFrequency, 2) + -0.00003255811 * m_dFrequency + 1.195952);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (-4.500614E-18 * Math.Pow(m_dFrequency, 3) + 7.377794E-12 * Math.Pow(m_dFrequency, 2) + -0.000004283636 * m_dFrequency + 0.9642818);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (-6.019372E-19 * Math.Pow(m_dFrequency, 3) + 1.563109E-12 * Math.Pow(m_dFrequency, 2) + -0.000001434336 * m_dFrequency + 0.5054786);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (-3.283383E-19 * Math.Pow(m_dFrequency, 3) + 9.47236E-13 * Math.Pow(m_dFrequency, 2) + -0.0000009797906 * m_dFrequency + 0.3955705);
                }
                else if (m_dIRange == 0.000002)
                {
                    // Range 0.000002 block, with the same segment boundaries. Some segments use
                    // polynomials up to sixth order in frequency, and Math.Pow keeps full double
                    // precision at these magnitudes.
                    if (m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (-0.00005951302 * m_dFrequency + 0.9995147);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (0.000000616214 * Math.Pow(m_dFrequency, 2) + -0.00001047402 * m_dFrequency + 0.999441);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-1.284213E-08 * Math.Pow(m_dFrequency, 2) + 0.000001534205 * m_dFrequency + 0.9993894);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (-2.129131E-09 * Math.Pow(m_dFrequency, 2) + -0.0000005244925 * m_dFrequency + 0.999478);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (4.316127E-14 * Math.Pow(m_dFrequency, 3) + -2.370772E-09 * Math.Pow(m_dFrequency, 2) + 0.0000003350048 * m_dFrequency + 0.9987721);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (-1.928051E-28 * Math.Pow(m_dFrequency, 6) + 8.510458E-23 * Math.Pow(m_dFrequency, 5) + -1.161377E-17 * Math.Pow(m_dFrequency, 4) + 6.861888E-13 * Math.Pow(m_dFrequency, 3) + -1.794021E-08 * Math.Pow(m_dFrequency, 2) + 0.0001675231 * m_dFrequency + 0.3542469);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-2.713745E-20 * Math.Pow(m_dFrequency, 4) + 1.129738E-14 * Math.Pow(m_dFrequency, 3) + -1.750563E-09 * Math.Pow(m_dFrequency, 2) + 0.0001155345 * m_dFrequency + -2.004018);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (-1.630562E-32 * Math.Pow(m_dFrequency, 6) + 2.081109E-26 * Math.Pow(m_dFrequency, 5) + -1.074964E-20 * Math.Pow(m_dFrequency, 4) + 2.84188E-15 * Math.Pow(m_dFrequency, 3) + -3.910911E-10 * Math.Pow(m_dFrequency, 2) + 0.00002233385 * m_dFrequency + 0.346892);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (-3.953246E-18 * Math.Pow(m_dFrequency, 3) + 6.434387E-12 * Math.Pow(m_dFrequency, 2) + -0.000003705816 * m_dFrequency + 0.8314962);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (-4.972683E-19 * Math.Pow(m_dFrequency, 3) + 1.292803E-12 * Math.Pow(m_dFrequency, 2) + -0.000001193665 * m_dFrequency + 0.4283436);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (-2.646169E-19 * Math.Pow(m_dFrequency, 3) + 7.716255E-13 * Math.Pow(m_dFrequency, 2) + -0.0000008129037 * m_dFrequency + 0.3378016);
                }
                else if (m_dIRange == 0.0000002 || m_dIRange == 0.00000002 || m_dIRange == 0.000000002)
                {
                    // Shared block for the three smallest ranges. The first two branches use the
                    // same polynomial, so splitting at 0.1 does not change the result. For
                    // example, a frequency of 0.05 gives 0.0000190671 × 0.05 + 0.999215 =
                    // 0.99921595.
                    if (m_dFrequency <= 0.1)
                        dReturn = m_dMagnitude * (0.0000190671 * m_dFrequency + 0.999215);
                    else if (m_dFrequency > 0.1 && m_dFrequency <= 1)
                        dReturn = m_dMagnitude * (0.0000190671 * m_dFrequency + 0.999215);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dMagnitude * (0.000001713130 * Math.Pow(m_dFrequency, 2) + -0.00002812307 * m_dFrequency + 0.9992625);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dMagnitude * (-1.728489E-07 * Math.Pow(m_dFrequency, 2) + 0.000002453103 * m_dFrequency + 0.999171);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dMagnitude * (-9.183052E-08 * Math.Pow(m_dFrequency, 2) + -0.00003903729 * m_dFrequency + 1.003989);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dMagnitude * (3.335954E-17 * Math.Pow(m_dFrequency, 4) + -1.549233E-12 * Math.Pow(m_dFrequency, 3) + 0.00000003243364 * Math.Pow(m_dFrequency, 2) + -0.0003051970 * m_dFrequency + 1.146259);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dMagnitude * (4.073837E-28 * Math.Pow(m_dFrequency, 6) + -9.211853E-23 * Math.Pow(m_dFrequency, 5) + 8.341592E-18 * Math.Pow(m_dFrequency, 4) + -3.838665E-13 * Math.Pow(m_dFrequency, 3) + 0.000000009031123 * Math.Pow(m_dFrequency, 2) + -0.00007674497 * m_dFrequency + 0.3035777);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dMagnitude * (-1.523241E-20 * Math.Pow(m_dFrequency, 4) + 6.317217E-15 * Math.Pow(m_dFrequency, 3) + -9.662839E-10 * Math.Pow(m_dFrequency, 2) + 0.00006015699 * m_dFrequency + -0.5159756);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dMagnitude * (-8.967903E-33 * Math.Pow(m_dFrequency, 6) + 1.1513E-26 * Math.Pow(m_dFrequency, 5) + -5.948854E-21 * Math.Pow(m_dFrequency, 4) + 1.549473E-15 * Math.Pow(m_dFrequency, 3) + -1.996022E-10 * Math.Pow(m_dFrequency, 2) + 0.000007497299 * m_dFrequency + 0.816661);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dMagnitude * (-3.915586E-18 * Math.Pow(m_dFrequency, 3) + 6.380288E-12 * Math.Pow(m_dFrequency, 2) + -0.000003679019 * m_dFrequency + 0.8265842);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dMagnitude * (-4.622536E-19 * Math.Pow(m_dFrequency, 3) + 1.230094E-12 * Math.Pow(m_dFrequency, 2) + -0.000001157883 * m_dFrequency + 0.4214756);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dMagnitude * (-4.855775E-19 * Math.Pow(m_dFrequency, 3) + 1.343518E-12 * Math.Pow(m_dFrequency, 2) + -0.000001293164 * m_dFrequency + 0.4685634);
                }
                #endregion

                #region Noise Mode Corrections
                // Status-bit stage. It multiplies the result of the range stage and applies even
                // when no range block matched. Frequencies at or below 1000 get no factor here, so
                // at 1000 exactly this bit has no effect.
                if ((m_uiStatus & 16u) != 0)
                {
                    // Uses four coarser segments: above 1000 up to 10,000, up to 100,000, up to
                    // 500,000, and up to 1,000,000. At 5000 the factor is -4.103888E-12 ×
                    // 25,000,000 + 0.00000004420954 × 5000 + 1.00021 = 1.0003285.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn * (-4.103888E-12 * Math.Pow(m_dFrequency, 2) + 0.00000004420954 * m_dFrequency + 1.00021);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn * (0.00000000000002179586 * Math.Pow(m_dFrequency, 2) - 0.00000002700012 * m_dFrequency + 1.000624);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn * (-1.535828E-13 * Math.Pow(m_dFrequency, 2) - 0.00000001250848 * m_dFrequency + 1.001377);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn * (-1.354691E-14 * Math.Pow(m_dFrequency, 2) - 1.484514E-07 * m_dFrequency + 1.033573);
                }

                // Tested separately from bit 16, so when both are set the two factors multiply
                // together. Because multiplication is commutative, the order of these stages does
                // not change the result beyond rounding.
                if ((m_uiStatus & 32u) != 0)
                {
                    // At 5000 the factor is -2.44756E-12 × 25,000,000 + 2.943716E-08 × 5000 +
                    // 1.000279 = 1.0003650. With bits 16 and 32 both set, the combined factor at
                    // 5000 is about 1.0003285 × 1.0003650 = 1.0006936.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn * (-2.44756E-12 * Math.Pow(m_dFrequency, 2) + 2.943716E-08 * m_dFrequency + 1.000279);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn * (-9.366591E-13 * Math.Pow(m_dFrequency, 2) + 1.261196E-08 * m_dFrequency + 1.000444);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn * (-2.637435E-13 * Math.Pow(m_dFrequency, 2) - 1.700918E-07 * m_dFrequency + 1.01332);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn * (2.023409E-13 * Math.Pow(m_dFrequency, 2) - 6.19406E-07 * m_dFrequency + 1.118836);
                }

                // Bit 64 applies its own factor over the same four segments above 1000. Its
                // factors can multiply with those of any other set bits.
                if ((m_uiStatus & 64u) != 0)
                {
                    // At 20,000 the middle segment gives 1.194263E-13 × 400,000,000 + 1.295647E-08
                    // × 20000 + 1.00014 = 1.0004469.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn * (1.316745E-12 * Math.Pow(m_dFrequency, 2) + 7.871731E-09 * m_dFrequency + 0.9998779);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn * (1.194263E-13 * Math.Pow(m_dFrequency, 2) + 1.295647E-08 * m_dFrequency + 1.00014);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn * (2.203424E-13 * Math.Pow(m_dFrequency, 2) + 5.071849E-09 * m_dFrequency + 0.9996741);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn * (7.292459E-14 * Math.Pow(m_dFrequency, 2) + 1.545753E-07 * m_dFrequency + 0.9627309);
                }

                // Bit 128 is the last stage applied to the magnitude. Its top segment is cubic,
                // while the other bits' segments are quadratic.
                if ((m_uiStatus & 128u) != 0)
                {
                    // At 5000 the factor is 7.677762E-13 × 25,000,000 + 8.479345E-09 × 5000 +
                    // 0.9997711 = 0.9998326, so this bit slightly lowers the magnitude at that
                    // frequency.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn * (7.677762E-13 * Math.Pow(m_dFrequency, 2) + 8.479345E-09 * m_dFrequency + 0.9997711);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn * (1.022878E-12 * Math.Pow(m_dFrequency, 2) - 2.298467E-08 * m_dFrequency + 1.00012);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn * (4.767827E-13 * Math.Pow(m_dFrequency, 2) + 1.125922E-07 * m_dFrequency + 0.9913375);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn * (-8.028328E-19 * Math.Pow(m_dFrequency, 3) + 1.543976E-12 * Math.Pow(m_dFrequency, 2) - 3.60555E-07 * m_dFrequency + 1.061815);
                }
                #endregion

                // The product of the stored magnitude, at most one range factor and up to four
                // status-bit factors. The stored field is left as it was.
                return dReturn;
            }
        }


        /// <summary>
        /// Corrected phase: the stored phase minus a range-and-frequency offset, minus one offset
        /// for each set status bit among 16, 32, 64 and 128. A positive offset lowers the phase and
        /// a negative one raises it. Real and Imaginary read this value as degrees.
        /// </summary>
        public double Phase
        {
            // Computed fresh on every read with no caching, in the same order of stages as
            // Magnitude.
            get
            {
                // Starts from the stored phase. If no range block or frequency segment matches, no
                // range offset is subtracted, though the status-bit offsets still apply.
                double dReturn = m_dPhase;

                #region Phase Calibration
                // Range 2.0 block. At 0.5 the offset is -0.001315111 × 0.5 + 0.002284039 =
                // 0.0016265, so a stored phase of 45 reads back as about 44.99837.
                if (m_dIRange == 2.0)
                {
                    // This first-segment formula is the same in every range block. Its values lie
                    // between 0.00097 at 1 and 0.00228 at 0, so low-frequency phases change by
                    // only a few thousandths.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (-0.0001939150 * Math.Pow(m_dFrequency, 2) + 0.004900008 * m_dFrequency + -0.0006423886);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (-1.631976E-09 * Math.Pow(m_dFrequency, 4) + 6.585947E-07 * Math.Pow(m_dFrequency, 3) + -0.00007319320 * Math.Pow(m_dFrequency, 2) + 0.002271097 * m_dFrequency + 0.01225143);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.000000008797906 * Math.Pow(m_dFrequency, 2) + 0.0001864450 * m_dFrequency + -0.005468441);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (-1.587087E-09 * Math.Pow(m_dFrequency, 2) + 0.0002171384 * m_dFrequency + -0.02604296);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (-1.889566E-10 * Math.Pow(m_dFrequency, 2) + 0.0001746523 * m_dFrequency + 0.2761075);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (-4.269620E-11 * Math.Pow(m_dFrequency, 2) + 0.0001626144 * m_dFrequency + 0.4981196);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (-7.215352E-11 * Math.Pow(m_dFrequency, 2) + 0.0001716428 * m_dFrequency + -0.1209622);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (-1.442253E-10 * Math.Pow(m_dFrequency, 2) + 0.0002089574 * m_dFrequency + -4.834116);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (0.000000000000000134203 * Math.Pow(m_dFrequency, 3) + -3.528176E-10 * Math.Pow(m_dFrequency, 2) + 0.0003158967 * m_dFrequency + -22.89593);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-3.985565E-22 * Math.Pow(m_dFrequency, 4) + 1.364808E-15 * Math.Pow(m_dFrequency, 3) + -0.000000001767137 * Math.Pow(m_dFrequency, 2) + 0.001032355 * m_dFrequency + -157.7462);
                }
                else if (m_dIRange == 0.2)
                {
                    // Range 0.2 block, made mostly of straight lines. At 100 the segment above 10
                    // gives -0.0001408372 × 100 - 0.004746305 = -0.01883. Subtracting it raises a
                    // phase of 10 to about 10.01883.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (-0.0001408372 * m_dFrequency + -0.004746305);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.00009486653 * m_dFrequency + -0.01110992);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (0.0001052393 * m_dFrequency + -0.02308394);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (0.00009815388 * m_dFrequency + 0.05568931);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.00009702197 * m_dFrequency + 0.111797);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (0.00009417312 * m_dFrequency + 0.4489815);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (-0.00000000002630126 * Math.Pow(m_dFrequency, 2) + 0.0001056285 * m_dFrequency + -0.7367831);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-0.00000000002104216 * Math.Pow(m_dFrequency, 2) + 0.00009976194 * m_dFrequency + 0.8555747);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-0.00000000002170274 * Math.Pow(m_dFrequency, 2) + 0.0001006906 * m_dFrequency + 0.5241917);
                }
                else if (m_dIRange == 0.02)
                {
                    // Range 0.02 block. Its segment above 1 and up to 10 matches the 0.2 block,
                    // and the higher segments have their own slopes. In the top two segments the
                    // constant terms of 5.06 and 17.57 make up much of the offset.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (-0.0001290132 * m_dFrequency + -0.008275678);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.00007528747 * m_dFrequency + -0.01181351);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (0.00008573059 * m_dFrequency + -0.02678829);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (0.000082569 * m_dFrequency + 0.007274564);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.00008136433 * m_dFrequency + 0.07142442);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (0.00007943933 * m_dFrequency + 0.2908192);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (-0.00000000001104234 * Math.Pow(m_dFrequency, 2) + 0.00008387865 * m_dFrequency + -0.1122244);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (0.000000000006180947 * Math.Pow(m_dFrequency, 2) + 0.00006471993 * m_dFrequency + 5.063613);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (0.00000000002761486 * Math.Pow(m_dFrequency, 2) + 0.00003166506 * m_dFrequency + 17.57122);
                }
                else if (m_dIRange == 0.002)
                {
                    // Range 0.002 block. At 1,000,000 the last segment gives -302.73 + 763.38 -
                    // 268.70, an offset of about 191.95 subtracted from the phase. Large terms
                    // cancel here, so the coefficients need to stay exact.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (-0.00008358375 * m_dFrequency + -0.008842446);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.0001123993 * m_dFrequency + -0.01180362);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (0.0001219429 * m_dFrequency + -0.02471136);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (0.0001149526 * m_dFrequency + 0.06319369);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.0001075614 * m_dFrequency + 0.4455541);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (0.0001093103 * m_dFrequency + 0.1522159);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (0.0000000000000003787028 * Math.Pow(m_dFrequency, 3) + -2.796917E-10 * Math.Pow(m_dFrequency, 2) + 0.0001855359 * m_dFrequency + -7.363529);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-1.574276E-21 * Math.Pow(m_dFrequency, 4) + 3.333605E-15 * Math.Pow(m_dFrequency, 3) + -0.000000002233995 * Math.Pow(m_dFrequency, 2) + 0.0007112746 * m_dFrequency + -53.02965);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-3.027317E-10 * Math.Pow(m_dFrequency, 2) + 0.0007633787 * m_dFrequency + -268.6967);
                }
                else if (m_dIRange == 0.0002)
                {
                    // Range 0.0002 block. Above 50,000 the constant terms are large, such as
                    // -210.6 or 113.3, and the other terms balance them within each segment's
                    // bounds.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (0.00007929764 * m_dFrequency + -0.008807204);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.0002765238 * m_dFrequency + -0.01097238);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (0.0002864814 * m_dFrequency + -0.02152781);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (-0.0000000006661064 * Math.Pow(m_dFrequency, 2) + 0.0002965338 * m_dFrequency + -0.06332016);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.0002109299 * m_dFrequency + 2.550271);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (-6.658121E-20 * Math.Pow(m_dFrequency, 4) + 4.657708E-14 * Math.Pow(m_dFrequency, 3) + -0.000000010006670 * Math.Pow(m_dFrequency, 2) + 0.001077522 * m_dFrequency + -24.00036);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (8.017373E-24 * Math.Pow(m_dFrequency, 4) + 2.028909E-15 * Math.Pow(m_dFrequency, 3) + -3.343201E-09 * Math.Pow(m_dFrequency, 2) + 0.001908096 * m_dFrequency + -210.6007);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-4.785095E-22 * Math.Pow(m_dFrequency, 4) + 1.484304E-15 * Math.Pow(m_dFrequency, 3) + -0.000000001766054 * Math.Pow(m_dFrequency, 2) + 0.001000268 * m_dFrequency + -52.64086);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-5.130705E-11 * Math.Pow(m_dFrequency, 2) + 0.0001260495 * m_dFrequency + 113.3017);
                }
                else if (m_dIRange == 0.00002)
                {
                    // Range 0.00002 block. The segment above 10 and up to 100 is cubic, unlike the
                    // straight-line segments that sit on either side of it.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (0.0000001477662 * Math.Pow(m_dFrequency, 3) + -0.00001863912 * Math.Pow(m_dFrequency, 2) + 0.001265346 * m_dFrequency + -0.005367905);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.001138784 * m_dFrequency + -0.01157503);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (0.001123168 * m_dFrequency + 0.02599617);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (-0.000000009397450 * Math.Pow(m_dFrequency, 2) + 0.00134244 * m_dFrequency + -1.375377);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (-0.000000000000000001617229 * Math.Pow(m_dFrequency, 4) + 6.368296E-13 * Math.Pow(m_dFrequency, 3) + -0.00000008710295 * Math.Pow(m_dFrequency, 2) + 0.005114147 * m_dFrequency + -64.84031);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (0.00000000000000000006290180 * Math.Pow(m_dFrequency, 4) + -5.085704E-14 * Math.Pow(m_dFrequency, 3) + 0.00000001370820 * Math.Pow(m_dFrequency, 2) + -0.00107758 * m_dFrequency + 66.75323);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (0.0000000000000005027376 * Math.Pow(m_dFrequency, 3) + -8.371068E-10 * Math.Pow(m_dFrequency, 2) + 0.0005256373 * m_dFrequency + 17.90489);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-0.00000000005229692 * Math.Pow(m_dFrequency, 2) + 0.0001196539 * m_dFrequency + 87.41275);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-0.00000000003595160 * Math.Pow(m_dFrequency, 2) + 0.00009434230 * m_dFrequency + 96.95439);
                }
                else if (m_dIRange == 0.000002)
                {
                    // Range 0.000002 block. The segment above 10,000 is a sixth-order fit with a
                    // constant of 166.7354, which the higher-order terms balance across that
                    // segment.
                    if (m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (0.003317529 * m_dFrequency + -0.008972291);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (0.003475567 * m_dFrequency + -0.004849741);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (-0.00000004530858 * Math.Pow(m_dFrequency, 2) + 0.003658621 * m_dFrequency + -0.2211534);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (0.0000000000000000000000004028910 * Math.Pow(m_dFrequency, 6) + -8.676406E-20 * Math.Pow(m_dFrequency, 5) + 7.190337E-15 * Math.Pow(m_dFrequency, 4) + -2.84799E-10 * Math.Pow(m_dFrequency, 3) + 0.000005444654 * Math.Pow(m_dFrequency, 2) + -0.04592483 * m_dFrequency + 166.7354);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.000000000000000001566076 * Math.Pow(m_dFrequency, 4) + -5.186468E-13 * Math.Pow(m_dFrequency, 3) + 0.00000005522386 * Math.Pow(m_dFrequency, 2) + -0.001092195 * m_dFrequency + -27.06069);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (-0.00000000000000000003182185 * Math.Pow(m_dFrequency, 4) + 3.094512E-14 * Math.Pow(m_dFrequency, 3) + -0.00000001169703 * Math.Pow(m_dFrequency, 2) + 0.002223469 * m_dFrequency + -79.53623);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (0.0000000000000004193526 * Math.Pow(m_dFrequency, 3) + -7.026382E-10 * Math.Pow(m_dFrequency, 2) + 0.0004500235 * m_dFrequency + 29.2232);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-0.00000000005150084 * Math.Pow(m_dFrequency, 2) + 0.0001156851 * m_dFrequency + 85.97012);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-0.00000000002982962 * Math.Pow(m_dFrequency, 2) + 0.00008386542 * m_dFrequency + 97.44794);
                }
                else if (m_dIRange == 0.0000002 || m_dIRange == 0.00000002 || m_dIRange == 0.000000002)
                {
                    // Shared block for the three smallest ranges. The first two branches are
                    // identical, so the split at 0.1 has no effect, and the segment above 1 up to
                    // 10 matches the other blocks.
                    if (m_dFrequency <= 0.1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 0.1 && m_dFrequency <= 1)
                        dReturn = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                        dReturn = m_dPhase - (0.00007208978 * m_dFrequency + -0.0001869673);
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                        dReturn = m_dPhase - (0.028753 * m_dFrequency + -0.00887197);
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                        dReturn = m_dPhase - (-0.000004043719 * Math.Pow(m_dFrequency, 2) + 0.03054778 * m_dFrequency + -0.1701969);
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = m_dPhase - (-0.000000000000000000001164934 * Math.Pow(m_dFrequency, 6) + 4.769671E-17 * Math.Pow(m_dFrequency, 5) + -7.312637E-13 * Math.Pow(m_dFrequency, 4) + 5.380376E-09 * Math.Pow(m_dFrequency, 3) + -0.00002232907 * Math.Pow(m_dFrequency, 2) + 0.05568098 * m_dFrequency + -11.73884);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                        dReturn = m_dPhase - (0.0000000000000000000000002864593 * Math.Pow(m_dFrequency, 6) + -6.619061E-20 * Math.Pow(m_dFrequency, 5) + 6.135103E-15 * Math.Pow(m_dFrequency, 4) + -2.910893E-10 * Math.Pow(m_dFrequency, 3) + 0.000007440011 * Math.Pow(m_dFrequency, 2) + -0.09557645 * m_dFrequency + 433.9146);
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                        dReturn = m_dPhase - (0.0000000000000000001183972 * Math.Pow(m_dFrequency, 4) + -4.057209E-15 * Math.Pow(m_dFrequency, 3) + -0.00000001082507 * Math.Pow(m_dFrequency, 2) + 0.002476821 * m_dFrequency + -93.97864);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                        dReturn = m_dPhase - (-0.00000000000000000002703187 * Math.Pow(m_dFrequency, 4) + 2.669199E-14 * Math.Pow(m_dFrequency, 3) + -0.00000001033340 * Math.Pow(m_dFrequency, 2) + 0.002037787 * m_dFrequency + -71.38757);
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                        dReturn = m_dPhase - (0.0000000000000004236640 * Math.Pow(m_dFrequency, 3) + -7.089097E-10 * Math.Pow(m_dFrequency, 2) + 0.0004531902 * m_dFrequency + 27.93778);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                        dReturn = m_dPhase - (-0.00000000004415536 * Math.Pow(m_dFrequency, 2) + 0.0001075887 * m_dFrequency + 87.41165);
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                        dReturn = m_dPhase - (-0.00000000001770703 * Math.Pow(m_dFrequency, 2) + 0.00006764635 * m_dFrequency + 102.2286);
                }
                #endregion

                #region Noise Mode Corrections
                // Phase offsets for the status bits apply after the range stage and only above
                // 1000, just as for the magnitude. They apply even when no range block matched.
                if ((m_uiStatus & 16u) != 0)
                {
                    // At 5000 the offset is 0.000004877173 × 5000 - 0.002884118 = 0.0215017, so a
                    // phase of 30 becomes about 29.97850.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn - (0.000004877173 * m_dFrequency - 0.002884118);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn - (0.000002625680 * m_dFrequency + 0.02333623);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn - (-0.000000000000000005699370 * Math.Pow(m_dFrequency, 3) + -1.68609E-12 * Math.Pow(m_dFrequency, 2) + 0.000003876554 * m_dFrequency + -0.09098895);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn - (-0.00000000001272525 * Math.Pow(m_dFrequency, 2) + 0.00001050368 * m_dFrequency + -1.343994);
                }
                // Tested separately from bit 16. When both are set, both offsets are subtracted,
                // and the order does not matter beyond rounding.
                if ((m_uiStatus & 32u) != 0)
                {
                    // At 5000 the offset is 0.00002024667 × 5000 - 0.002263818 = 0.0989695, which
                    // together with bit 16 lowers the phase by about 0.1205.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn - (0.00002024667 * m_dFrequency - 0.002263818);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn - (0.00002009583 * m_dFrequency + 0.001270461);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn - (-0.00000000000000001019461 * Math.Pow(m_dFrequency, 3) + -1.829229E-11 * Math.Pow(m_dFrequency, 2) + 0.00002217268 * m_dFrequency + -0.0192814);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn - (-0.00000000003163173 * Math.Pow(m_dFrequency, 2) + 0.00002710596 * m_dFrequency + -0.4591412);
                }

                // The bit-64 offsets below 500,000 have a negative slope, so subtracting them
                // raises the phase as the frequency grows.
                if ((m_uiStatus & 64u) != 0)
                {
                    // At 5000 the offset is -0.000006166443 × 5000 - 0.003828421 = -0.0346606, so
                    // the phase rises by about 0.0347.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn - (-0.000006166443 * m_dFrequency - 0.003828421);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn - (-0.000004983367 * m_dFrequency + -2.111284E-22);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn - (1.173489E-17 * Math.Pow(m_dFrequency, 3) + -2.061784E-12 * Math.Pow(m_dFrequency, 2) + -0.000005063704 * m_dFrequency + -0.00144165);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn - (0.00000000001735648 * Math.Pow(m_dFrequency, 2) + -0.00001606834 * m_dFrequency + 2.076552);
                }

                // Bit 128 is the last offset applied to the phase, over the same four segments
                // above 1000.
                if ((m_uiStatus & 128u) != 0)
                {
                    // At 5000 the offset is -0.00002037677 × 5000 - 0.002758802 = -0.1046427,
                    // raising the phase by about 0.1046. This roughly balances the bit-32 offset
                    // at the same frequency when both bits are set.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                        dReturn = dReturn - (-0.00002037677 * m_dFrequency - 0.002758802);
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                        dReturn = dReturn - (-0.00002091294 * m_dFrequency + 0.002074699);
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                        dReturn = dReturn - (1.353925E-17 * Math.Pow(m_dFrequency, 3) + 1.640729E-11 * Math.Pow(m_dFrequency, 2) + -0.00002211460 * m_dFrequency + -0.06474097);
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                        dReturn = dReturn - (0.00000000003428794 * Math.Pow(m_dFrequency, 2) + -0.00002957971 * m_dFrequency + 0.9030703);
                }
                #endregion

                // No wrapping into a fixed interval is done, so a large offset can move the result
                // outside the interval the stored phase was in. Callers that need a set range must
                // wrap the value themselves.
                return dReturn;
            }
        }
        /// <summary>
        /// Real part of the corrected reading: corrected magnitude times the cosine of the
        /// corrected phase.
        /// </summary>
        public double Real
        {
            // 57.295779 is degrees per radian (180/π), so Phase is taken as degrees. Each read
            // evaluates both Magnitude and Phase again. A magnitude of 2 at 60 degrees gives 2 ×
            // 0.5 = 1.0.
            get { return Magnitude * Math.Cos(Phase / 57.295779); }
        }
        /// <summary>
        /// Imaginary part of the corrected reading: corrected magnitude times the sine of the
        /// corrected phase, using the same conversion as Real.
        /// </summary>
        public double Imaginary
        {
            // Reading Real and then Imaginary computes both corrected properties twice. For a
            // magnitude of 2 at 60 degrees this gives 2 × 0.8660 = 1.732.
            get { return Magnitude * Math.Sin(Phase / 57.295779); }
        }
    }
}
