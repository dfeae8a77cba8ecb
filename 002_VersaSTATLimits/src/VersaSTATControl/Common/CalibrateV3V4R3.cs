/*
 * Corrects a measured magnitude and phase for one test point, using its current range, frequency
 * and status word, and also gives the corrected pair as real and imaginary parts. The constructor
 * only stores the five inputs. Each property getter recomputes its result from them on every read,
 * and Real and Imaginary call Magnitude and Phase in turn. Magnitude multiplies the stored
 * magnitude by a polynomial in frequency, chosen by exact current range and frequency band, and
 * then by one more polynomial for each set status bit of value 16, 32, 64 or 128. Phase makes the
 * same choices but subtracts polynomial offsets instead of multiplying. The shown code never
 * changes the fields after construction, so the getters can be called in any order and as often as
 * needed.
 */
using System;

namespace VersaSTATControl
{
    /// <summary>
    /// Holds the raw values of one test point and computes the corrected values on demand. Nothing
    /// is cached, so reading both Real and Imaginary runs the whole Magnitude chain twice and the
    /// whole Phase chain twice.
    /// </summary>
    class CalibrateV3V4R3
    {
        /// <summary>
        /// Magnitude scales this value and never writes it back, so repeated reads of any property
        /// give the same result.
        /// </summary>
        protected Double m_dMagnitude; /// The magnitude of a calibration test.
        /// <summary>
        /// Phase subtracts offsets from this value rather than scaling it, and Real and Imaginary
        /// treat the result as degrees.
        /// </summary>
        protected Double m_dPhase; /// The phase of a calibration test.
        /// <summary>
        /// Selects the band inside each range block. Bands are half-open intervals (low, high], so
        /// a frequency exactly on an edge such as 10 uses the lower band. A frequency above
        /// 1,000,000, or NaN, matches no band in any block.
        /// </summary>
        protected Double m_dFrequency; /// The frequency of a calibration test.
        /// <summary>
        /// Compared with == against the literals 2, 0.2, 0.02 and so on down to 0.000000002. Only a
        /// double equal to one of those literals selects a block, and any other value falls through
        /// every block and gets no range correction.
        /// </summary>
        protected Double m_dIRange; /// The current range of a calibration test.
        /// <summary>
        /// Only the bits of value 16, 32, 64 and 128 are tested. Each set bit adds its own
        /// independent correction, and all other bits have no effect on the results.
        /// </summary>
        protected UInt32 m_uiStatus; /// The status of a calibration test.

        /// <summary>
        /// Performs no checks or conversion. Negative, NaN or out-of-table inputs are stored as
        /// given and later simply miss the matching branches.
        /// </summary>
        public CalibrateV3V4R3(Double dMagnitude, Double dPhase, Double dFrequency, Double dIRange, UInt32 uiStatus)
        { /// Constructs a CalibrateV3V4R3 using the magnitude, phase, frequency, current range, and status.
            m_dMagnitude = dMagnitude; /// Sets the magnitude to the constructor provided value.
            m_dPhase = dPhase; /// Sets the phase to the constructor provided value.
            m_dFrequency = dFrequency; /// Sets the frequency to the constructor provided value.
            m_dIRange = dIRange; /// Sets the current range to the constructor provided value.
            m_uiStatus = uiStatus; /// Sets the status to the constructor provided value.
        }
        /// The calibration magnitude.
        public Double Magnitude
        { /// Calculates the calibration magnitude value using a scale factor.
            // Works in two stages: first a base factor chosen by range and frequency band, then up
            // to four status-bit factors, each multiplied onto the running value. Only
            // multiplication is used, so a stored magnitude of zero gives zero for any finite
            // frequency.
            get
            {
                // Starting from the raw value means that when no branch matches (unknown range,
                // frequency above 1,000,000 or NaN), the stored magnitude is returned unchanged,
                // still subject to the status-bit factors below.
                Double dMagnitudeValue = m_dMagnitude; /// To return a value.

                // Range 2 block. Each band multiplies by a polynomial of degree one to three in
                // frequency, built with Math.Pow. The else-if chain is tested top down and stops
                // at the first band that matches.
                if (m_dIRange == 2)
                {
                    // This first band has no lower limit, so frequency 0 and negative frequencies
                    // also take this formula.
                    if (m_dFrequency <= 1)
                    {
                        // Example at frequency 1: the factor is -5.670801e-07 + 1.004357 =
                        // 1.0043564329, so a stored magnitude of 100 reads back as about 100.4356.
                        dMagnitudeValue = m_dMagnitude * (-5.670801e-07 * m_dFrequency + 1.004357);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // The "> 1" test only repeats what the failed branch above already
                        // implies. Example at frequency 10: the factor is -5.435174e-04 + 1.00445
                        // = 1.0039064826, so 50 becomes about 50.1953.
                        dMagnitudeValue = m_dMagnitude * (-5.435174e-05 * m_dFrequency + 1.00445);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Cubic band. Example at frequency 100: the terms are -0.003026199,
                        // +0.007584388 and -0.00616606, giving a factor of 1.00441 - 0.001607871 =
                        // 1.002802129.
                        dMagnitudeValue = m_dMagnitude * (-3.026199e-09 * Math.Pow(m_dFrequency, 3) + 7.584388e-07 * Math.Pow(m_dFrequency, 2) + -6.16606e-05 * m_dFrequency + 1.00441);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 1000: -1.116342e-04 + 6.516726e-04 + 1.002704 gives
                        // a factor of 1.0032440384.
                        dMagnitudeValue = m_dMagnitude * (-1.116342e-10 * Math.Pow(m_dFrequency, 2) + 6.516726e-07 * m_dFrequency + 1.002704);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 10000: the terms are 0.001800899, -0.005522203 and
                        // 0.001661526, summing to -0.002059778, so the factor is 1.001103222.
                        dMagnitudeValue = m_dMagnitude * (1.800899e-15 * Math.Pow(m_dFrequency, 3) + -5.522203e-11 * Math.Pow(m_dFrequency, 2) + 1.661526e-07 * m_dFrequency + 1.003163);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Example at frequency 50000: 0.0131919625 - 0.027139945 + 1.006043 gives
                        // a factor of 0.9920950175, so this band can shrink the magnitude.
                        dMagnitudeValue = m_dMagnitude * (5.276785e-12 * Math.Pow(m_dFrequency, 2) + -5.427989e-07 * m_dFrequency + 1.006043);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        // Example at frequency 100000: 0.0218919 - 0.02183326 + 0.9977368 gives a
                        // factor of 0.99779544.
                        dMagnitudeValue = m_dMagnitude * (2.18919e-12 * Math.Pow(m_dFrequency, 2) + -2.183326e-07 * m_dFrequency + 0.9977368);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        // Example at frequency 250000: 0.0822536875 - 0.004524 + 0.9866039 gives a
                        // factor of 1.0643335875.
                        dMagnitudeValue = m_dMagnitude * (1.316059e-12 * Math.Pow(m_dFrequency, 2) + -1.8096e-08 * m_dFrequency + 0.9866039);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        // Example at frequency 500000: 0.436598 - 0.133293 + 1.021511 gives a
                        // factor of 1.324816, so the factor moves well away from 1 in the upper
                        // bands.
                        dMagnitudeValue = m_dMagnitude * (1.746392e-12 * Math.Pow(m_dFrequency, 2) + -2.66586e-07 * m_dFrequency + 1.021511);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        // Example at frequency 750000: 1.5614274375 - 1.0532205 + 1.326953 gives a
                        // factor of 1.8351599375.
                        dMagnitudeValue = m_dMagnitude * (2.775871e-12 * Math.Pow(m_dFrequency, 2) + -1.404294e-06 * m_dFrequency + 1.326953);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at the top edge, frequency 1,000,000: 3.501562 - 2.497221 +
                        // 1.72902 gives a factor of 2.733361. Any higher frequency leaves the
                        // magnitude uncorrected for this range.
                        dMagnitudeValue = m_dMagnitude * (3.501562e-12 * Math.Pow(m_dFrequency, 2) + -2.497221e-06 * m_dFrequency + 1.72902);
                    }
                }
                else if (m_dIRange == 0.2)
                {
                    // Range 0.2 block, with the same band edges as range 2. Example at frequency
                    // 0.5: the factor is 0.9995306 - 0.0000024938815 = 0.9995281061.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (-4.987763e-06 * m_dFrequency + 0.9995306);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Quadratic band. Example at frequency 10: 2.269986e-05 - 8.280025e-05 +
                        // 0.9995349 gives a factor of 0.99947479961.
                        dMagnitudeValue = m_dMagnitude * (2.269986e-07 * Math.Pow(m_dFrequency, 2) + -8.280025e-06 * m_dFrequency + 0.9995349);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 100: 1.080423e-04 - 1.816539e-04 + 0.9994814 gives
                        // a factor of 0.9994077884.
                        dMagnitudeValue = m_dMagnitude * (1.080423e-08 * Math.Pow(m_dFrequency, 2) + -1.816539e-06 * m_dFrequency + 0.9994814);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 1000: 1.394861e-04 + 1.223686e-04 + 0.9993879 gives
                        // a factor of 0.9996497547.
                        dMagnitudeValue = m_dMagnitude * (1.394861e-10 * Math.Pow(m_dFrequency, 2) + 1.223686e-07 * m_dFrequency + 0.9993879);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.70065e-15 * Math.Pow(m_dFrequency, 3) + -4.497487e-11 * Math.Pow(m_dFrequency, 2) + 3.360671e-07 * m_dFrequency + 0.9993923);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Example at frequency 20000: 0.000019145 - 0.001040911 + 1.000523 gives a
                        // factor of about 0.999501234.
                        dMagnitudeValue = m_dMagnitude * (4.786241e-14 * Math.Pow(m_dFrequency, 2) + -5.204555e-08 * m_dFrequency + 1.000523);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.407518e-13 * Math.Pow(m_dFrequency, 2) + -2.84476e-08 * m_dFrequency + 0.9998201);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.169299e-13 * Math.Pow(m_dFrequency, 2) + -3.610557e-08 * m_dFrequency + 1.000373);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        // Cubic band whose leading coefficient is tiny but multiplies the cube of
                        // a large frequency. Example at 500000: 0.0508113625 - 0.087092675 -
                        // 0.00025685845 + 0.9995758 gives about 0.963037629.
                        dMagnitudeValue = m_dMagnitude * (4.064909e-19 * Math.Pow(m_dFrequency, 3) + -3.483707e-13 * Math.Pow(m_dFrequency, 2) + -5.137169e-10 * m_dFrequency + 0.9995758);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.672085e-19 * Math.Pow(m_dFrequency, 3) + -9.478133e-14 * Math.Pow(m_dFrequency, 2) + -1.529823e-07 * m_dFrequency + 1.029511);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Top band for range 0.2. The leading cubic term is negative here, unlike
                        // most neighbouring bands.
                        dMagnitudeValue = m_dMagnitude * (-1.548367e-18 * Math.Pow(m_dFrequency, 3) + 4.123422e-12 * Math.Pow(m_dFrequency, 2) + -3.383992e-06 * m_dFrequency + 1.845219);
                    }
                }
                else if (m_dIRange == 0.02)
                {
                    // Range 0.02 block. Example at frequency 1: -2.909402e-05 + 1.000894 gives a
                    // factor of 1.00086490598.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (-2.909402e-05 * m_dFrequency + 1.000894);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 5: -1.5146205e-05 + 1.000833 gives a factor of
                        // 1.0008178538.
                        dMagnitudeValue = m_dMagnitude * (-3.029241e-06 * m_dFrequency + 1.000833);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 50: 1.261128e-05 + 1.00081 gives a factor of
                        // 1.00082261128.
                        dMagnitudeValue = m_dMagnitude * (2.522256e-07 * m_dFrequency + 1.00081);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 1000: 1.694895e-04 + 1.412647e-04 + 1.000933 gives
                        // a factor of 1.0012437542.
                        dMagnitudeValue = m_dMagnitude * (1.694895e-10 * Math.Pow(m_dFrequency, 2) + 1.412647e-07 * m_dFrequency + 1.000933);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.162966e-15 * Math.Pow(m_dFrequency, 3) + -5.166373e-11 * Math.Pow(m_dFrequency, 2) + 4.018402e-07 * m_dFrequency + 1.000759);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dMagnitudeValue = m_dMagnitude * (7.910881e-15 * Math.Pow(m_dFrequency, 2) + 3.486885e-09 * m_dFrequency + 1.001787);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.165665e-14 * Math.Pow(m_dFrequency, 2) + 6.248992e-09 * m_dFrequency + 1.001691);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.775262e-13 * Math.Pow(m_dFrequency, 2) + -2.888891e-08 * m_dFrequency + 1.003488);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (5.485627e-13 * Math.Pow(m_dFrequency, 2) + -2.388501e-07 * m_dFrequency + 1.03249);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        // From here on the constant term drifts far from 1, so the higher-order
                        // terms carry much of the factor.
                        dMagnitudeValue = m_dMagnitude * (2.170205e-18 * Math.Pow(m_dFrequency, 3) + -2.816377e-12 * Math.Pow(m_dFrequency, 2) + 1.492817e-06 * m_dFrequency + 0.7365342);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 3.693279 - 6.317312 + 4.139928 +
                        // 0.07840558 gives a factor of 1.59430058, even though the constant term
                        // alone is below 0.08.
                        dMagnitudeValue = m_dMagnitude * (3.693279e-18 * Math.Pow(m_dFrequency, 3) + -6.317312e-12 * Math.Pow(m_dFrequency, 2) + 4.139928e-06 * m_dFrequency + 0.07840558);
                    }
                }
                else if (m_dIRange == 0.002)
                {
                    // Range 0.002 block. Example at frequency 1: 1.174739e-05 + 0.999809 gives a
                    // factor of 0.99982074739.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.174739e-05 * m_dFrequency + 0.999809);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 5: -5.851545e-07 + 0.9998286 gives a factor of
                        // 0.9998280148.
                        dMagnitudeValue = m_dMagnitude * (-1.170309e-07 * m_dFrequency + 0.9998286);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dMagnitudeValue = m_dMagnitude * (4.133662e-07 * m_dFrequency + 0.9998286);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 500: 4.821125e-05 + 3.2965415e-05 + 0.999844 gives
                        // a factor of 0.999925176665.
                        dMagnitudeValue = m_dMagnitude * (1.92845e-10 * Math.Pow(m_dFrequency, 2) + 6.593083e-08 * m_dFrequency + 0.999844);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.691625e-15 * Math.Pow(m_dFrequency, 3) + -3.896635e-11 * Math.Pow(m_dFrequency, 2) + 3.142136e-07 * m_dFrequency + 0.9998609);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dMagnitudeValue = m_dMagnitude * (7.29118e-13 * Math.Pow(m_dFrequency, 2) + -1.420052e-08 * m_dFrequency + 1.000913);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = m_dMagnitude * (9.395449e-13 * Math.Pow(m_dFrequency, 2) + -4.066935e-08 * m_dFrequency + 1.001658);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.875696e-12 * Math.Pow(m_dFrequency, 2) + -2.758263e-07 * m_dFrequency + 1.015896);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-2.912867e-18 * Math.Pow(m_dFrequency, 3) + 6.890046e-12 * Math.Pow(m_dFrequency, 2) + -2.384518e-06 * m_dFrequency + 1.270935);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        // Sixth-degree band whose terms are large and largely cancel. The linear
                        // term alone is about 872.4 at frequency 600000, against a constant of
                        // -143.2167, so a small change to any coefficient moves the factor a lot.
                        dMagnitudeValue = m_dMagnitude * (-2.255451e-33 * Math.Pow(m_dFrequency, 6) + 9.128514e-27 * Math.Pow(m_dFrequency, 5) + -1.500254e-20 * Math.Pow(m_dFrequency, 4) + 1.27957e-14 * Math.Pow(m_dFrequency, 3) + -5.976718e-09 * Math.Pow(m_dFrequency, 2) + 0.001453996 * m_dFrequency - 143.2167);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Quartic band with the same cancellation pattern. At frequency 1,000,000
                        // the linear term is 458.1872 and the constant is -93.65134.
                        dMagnitudeValue = m_dMagnitude * (-1.744609e-22 * Math.Pow(m_dFrequency, 4) + 6.165565e-16 * Math.Pow(m_dFrequency, 3) + -8.060965e-10 * Math.Pow(m_dFrequency, 2) + 0.0004581872 * m_dFrequency - 93.65134);
                    }
                }
                else if (m_dIRange == 0.0002)
                {
                    // Range 0.0002 block. Example at frequency 1: 2.699299e-05 + 0.9988918 gives a
                    // factor of 0.99891879299.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.699299e-05 * m_dFrequency + 0.9988918);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dMagnitudeValue = m_dMagnitude * (3.574576e-07 * m_dFrequency + 0.9989445);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 50: 2.415852e-05 + 0.998949 gives a factor of
                        // 0.99897315852.
                        dMagnitudeValue = m_dMagnitude * (4.831704e-07 * m_dFrequency + 0.998949);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.045792e-10 * Math.Pow(m_dFrequency, 2) + 6.551659e-08 * m_dFrequency + 0.9989507);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 5000: -1.0099365e-04 + 8.62513e-04 + 0.9991023
                        // gives a factor of 0.99986381935.
                        dMagnitudeValue = m_dMagnitude * (-4.039746e-12 * Math.Pow(m_dFrequency, 2) + 1.725026e-07 * m_dFrequency + 0.9991023);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dMagnitudeValue = m_dMagnitude * (7.012345e-12 * Math.Pow(m_dFrequency, 2) + -2.766033e-08 * m_dFrequency + 0.9999932);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = m_dMagnitude * (9.994524e-12 * Math.Pow(m_dFrequency, 2) + -3.561627e-07 * m_dFrequency + 1.008747);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        // Sixth-degree band with a negative constant of -0.6625208. The factor
                        // near 1 comes only from the sum of the other terms, so all seven
                        // coefficients must stay together.
                        dMagnitudeValue = m_dMagnitude * (-3.252336e-32 * Math.Pow(m_dFrequency, 6) + 4.778515e-26 * Math.Pow(m_dFrequency, 5) + -2.636056e-20 * Math.Pow(m_dFrequency, 4) + 6.948129e-15 * Math.Pow(m_dFrequency, 3) + -9.322877e-10 * Math.Pow(m_dFrequency, 2) + 6.302886e-05 * m_dFrequency - 0.6625208);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-3.497216e-33 * Math.Pow(m_dFrequency, 6) + 9.718351e-27 * Math.Pow(m_dFrequency, 5) + -1.104735e-20 * Math.Pow(m_dFrequency, 4) + 6.544607e-15 * Math.Pow(m_dFrequency, 3) + -2.111645e-09 * Math.Pow(m_dFrequency, 2) + 0.0003443823 * m_dFrequency - 20.71998);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        // Fifth-degree band. Its leading coefficient is around 1e-29, so precision
                        // in Math.Pow on values near 1e29 matters for the result.
                        dMagnitudeValue = m_dMagnitude * (-1.473903e-29 * Math.Pow(m_dFrequency, 5) + 5.722335e-23 * Math.Pow(m_dFrequency, 4) + -8.958211e-17 * Math.Pow(m_dFrequency, 3) + 7.125507e-11 * Math.Pow(m_dFrequency, 2) + -2.923797e-05 * m_dFrequency + 5.117146);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.016441e-18 * Math.Pow(m_dFrequency, 3) + 2.960609e-12 * Math.Pow(m_dFrequency, 2) + -3.005327e-06 * m_dFrequency + 1.102747);
                    }
                }
                else if (m_dIRange == 0.00002)
                {
                    // Range 0.00002 block. Example at frequency 1: 1.489774e-06 + 0.9991675 gives
                    // a factor of 0.999168989774.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.489774e-06 * m_dFrequency + 0.9991675);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 10: -4.07846e-07 + 0.9991573 gives a factor of
                        // 0.9991568922.
                        dMagnitudeValue = m_dMagnitude * (-4.07846e-08 * m_dFrequency + 0.9991573);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dMagnitudeValue = m_dMagnitude * (6.489361e-07 * m_dFrequency + 0.9991454);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-9.680243e-11 * Math.Pow(m_dFrequency, 2) + 3.257768e-07 * m_dFrequency + 0.9991158);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 2000: -1.4264976e-04 + 1.216401e-04 + 0.999383
                        // gives a factor of 0.99936199034.
                        dMagnitudeValue = m_dMagnitude * (-3.566244e-11 * Math.Pow(m_dFrequency, 2) + 6.082005e-08 * m_dFrequency + 0.999383);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-5.195153e-16 * Math.Pow(m_dFrequency, 3) + -2.188263e-11 * Math.Pow(m_dFrequency, 2) + 1.010057e-07 * m_dFrequency + 0.9979355);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        // Cubic band whose constant term 0.884841 sits well below 1, so the
                        // frequency terms lift the factor back across this band.
                        dMagnitudeValue = m_dMagnitude * (8.836567e-16 * Math.Pow(m_dFrequency, 3) + -2.133888e-10 * Math.Pow(m_dFrequency, 2) + 8.402945e-06 * m_dFrequency + 0.884841);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (3.565745e-22 * Math.Pow(m_dFrequency, 4) + -3.740414e-16 * Math.Pow(m_dFrequency, 3) + 1.493298e-10 * Math.Pow(m_dFrequency, 2) + -2.741506e-05 * m_dFrequency + 2.060721);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (9.052316e-24 * Math.Pow(m_dFrequency, 4) + -1.751545e-17 * Math.Pow(m_dFrequency, 3) + 1.276121e-11 * Math.Pow(m_dFrequency, 2) + -4.255936e-06 * m_dFrequency + 0.5933316);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-2.061142e-19 * Math.Pow(m_dFrequency, 3) + 5.129898e-13 * Math.Pow(m_dFrequency, 2) + -4.523697e-07 * m_dFrequency + 0.1554012);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 0.01624955 - 0.05801758 + 0.05231306
                        // gives a factor of 0.01054503, so the top band reduces the magnitude by
                        // about two orders.
                        dMagnitudeValue = m_dMagnitude * (1.624955e-14 * Math.Pow(m_dFrequency, 2) + -5.801758e-08 * m_dFrequency + 0.05231306);
                    }
                }
                else if (m_dIRange == 0.000002)
                {
                    // Range 0.000002 block. Example at frequency 0.5: -5.08333e-06 + 0.9985893
                    // gives a factor of 0.99858421667.
                    if (m_dFrequency <= 1)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.016666e-05 * m_dFrequency + 0.9985893);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 5: -2.066359e-06 + 0.9985712 gives a factor of
                        // 0.998569133641.
                        dMagnitudeValue = m_dMagnitude * (-4.132718e-07 * m_dFrequency + 0.9985712);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.839808e-07 * m_dFrequency + 0.9985663);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dMagnitudeValue = m_dMagnitude * (2.839808e-07 * m_dFrequency + 0.9985663);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 2000: -3.2791544e-04 + 9.181464e-04 - 0.004650694 +
                        // 0.9999966 gives a factor of 0.99593613696.
                        dMagnitudeValue = m_dMagnitude * (-4.098943e-14 * Math.Pow(m_dFrequency, 3) + 2.295366e-10 * Math.Pow(m_dFrequency, 2) + -2.325347e-06 * m_dFrequency + 0.9999966);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Sixth-degree band whose constant is 0.866665, so the polynomial terms
                        // supply the rest of the factor.
                        dMagnitudeValue = m_dMagnitude * (2.367511e-28 * Math.Pow(m_dFrequency, 6) + -4.332339e-23 * Math.Pow(m_dFrequency, 5) + 2.564079e-18 * Math.Pow(m_dFrequency, 4) + -3.063335e-14 * Math.Pow(m_dFrequency, 3) + -1.77921e-09 * Math.Pow(m_dFrequency, 2) + 2.803635e-05 * m_dFrequency + 0.866665);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.336832e-20 * Math.Pow(m_dFrequency, 4) + -5.43243e-15 * Math.Pow(m_dFrequency, 3) + 8.289311e-10 * Math.Pow(m_dFrequency, 2) + -5.653715e-05 * m_dFrequency + 1.525873);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (6.46814e-33 * Math.Pow(m_dFrequency, 6) + -8.256416e-27 * Math.Pow(m_dFrequency, 5) + 4.269351e-21 * Math.Pow(m_dFrequency, 4) + -1.140249e-15 * Math.Pow(m_dFrequency, 3) + 1.650603e-10 * Math.Pow(m_dFrequency, 2) + -1.233649e-05 * m_dFrequency + 0.4380103);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.646421e-19 * Math.Pow(m_dFrequency, 3) + 3.633304e-13 * Math.Pow(m_dFrequency, 2) + -2.93032e-07 * m_dFrequency + 0.1000127);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dMagnitudeValue = m_dMagnitude * (7.134863e-14 * Math.Pow(m_dFrequency, 2) + -1.267304e-07 * m_dFrequency + 0.06952306);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 0.05330054 - 0.1019778 + 0.06132745
                        // gives a factor of 0.01265019.
                        dMagnitudeValue = m_dMagnitude * (5.330054e-14 * Math.Pow(m_dFrequency, 2) + -1.019778e-07 * m_dFrequency + 0.06132745);
                    }
                }
                else if (m_dIRange == 0.0000002 || m_dIRange == 0.00000002 || m_dIRange == 0.000000002)
                {
                    // Example at frequency 0.1, which falls in this band because the edge is
                    // inclusive: -1.291552e-05 + 1.003143 gives a factor of 1.00313008448.
                    if (m_dFrequency <= 0.1)
                    {
                        dMagnitudeValue = m_dMagnitude * (-0.0001291552 * m_dFrequency + 1.003143);
                    }
                    else if (m_dFrequency > 0.1 && m_dFrequency <= 1)
                    {
                        // Example at frequency 1: 1.318021e-05 + 1.003125 gives a factor of
                        // 1.00313818021.
                        dMagnitudeValue = m_dMagnitude * (1.318021e-05 * m_dFrequency + 1.003125);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dMagnitudeValue = m_dMagnitude * (-1.326753e-06 * m_dFrequency + 1.003146);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 100: -0.002210062 + 0.001868956 + 1.002815 gives a
                        // factor of 1.002473894.
                        dMagnitudeValue = m_dMagnitude * (-2.210062e-07 * Math.Pow(m_dFrequency, 2) + 1.868956e-05 * m_dFrequency + 1.002815);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dMagnitudeValue = m_dMagnitude * (4.647603e-11 * Math.Pow(m_dFrequency, 3) + -1.67715e-07 * Math.Pow(m_dFrequency, 2) + 2.168237e-05 * m_dFrequency + 1.001411);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Quartic band with a constant of 1.155157 that the negative linear term
                        // pulls back down as frequency rises.
                        dMagnitudeValue = m_dMagnitude * (3.758374e-17 * Math.Pow(m_dFrequency, 4) + -1.815342e-12 * Math.Pow(m_dFrequency, 3) + 3.274661e-08 * Math.Pow(m_dFrequency, 2) + -0.0002801447 * m_dFrequency + 1.155157);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.313461e-28 * Math.Pow(m_dFrequency, 6) + -3.206504e-23 * Math.Pow(m_dFrequency, 5) + 3.20566e-18 * Math.Pow(m_dFrequency, 4) + -1.690828e-13 * Math.Pow(m_dFrequency, 3) + 5.017353e-09 * Math.Pow(m_dFrequency, 2) + -8.053584e-05 * m_dFrequency + 0.630834);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        // Example at frequency 100000: 0.01572084 - 0.06365983 + 0.06341153 +
                        // 0.06106478 gives a factor of 0.07653732.
                        dMagnitudeValue = m_dMagnitude * (1.572084e-17 * Math.Pow(m_dFrequency, 3) + -6.365983e-12 * Math.Pow(m_dFrequency, 2) + 6.341153e-07 * m_dFrequency + 0.06106478);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dMagnitudeValue = m_dMagnitude * (1.610604e-18 * Math.Pow(m_dFrequency, 3) + -7.653168e-13 * Math.Pow(m_dFrequency, 2) + -8.538811e-08 * m_dFrequency + 0.09092979);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = m_dMagnitude * (-2.803684e-19 * Math.Pow(m_dFrequency, 3) + 5.247917e-13 * Math.Pow(m_dFrequency, 2) + -3.704017e-07 * m_dFrequency + 0.1114628);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dMagnitudeValue = m_dMagnitude * (5.54311e-14 * Math.Pow(m_dFrequency, 2) + -1.073561e-07 * m_dFrequency + 0.06267149);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 0.0366328 - 0.07864011 + 0.05231815
                        // gives a factor of 0.01031084.
                        dMagnitudeValue = m_dMagnitude * (3.66328e-14 * Math.Pow(m_dFrequency, 2) + -7.864011e-08 * m_dFrequency + 0.05231815);
                    }
                }
                //  Apply the TIA scale factors here
                if ((m_uiStatus & 16u) == 16u)
                {
                    // Each status block is a separate if rather than an else-if, and it multiplies
                    // the running value, so several set bits compound in any combination. The
                    // blocks only act for frequencies in (1000, 1,000,000], so at 1000 or below
                    // the status bits change nothing.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 10000: -4.103888e-04 + 4.420954e-04 + 1.00021 gives
                        // a factor of 1.0002417066.
                        dMagnitudeValue = dMagnitudeValue * (-4.103888e-12 * Math.Pow(m_dFrequency, 2) + 4.420954e-08 * m_dFrequency + 1.00021);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // Example at frequency 100000: 2.179586e-04 - 0.002700012 + 1.000624 gives
                        // a factor of 0.9981419466.
                        dMagnitudeValue = dMagnitudeValue * (2.179586e-14 * Math.Pow(m_dFrequency, 2) - 2.700012e-08 * m_dFrequency + 1.000624);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (-1.535828e-13 * Math.Pow(m_dFrequency, 2) - 1.250848e-08 * m_dFrequency + 1.001377);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (-1.354691e-14 * Math.Pow(m_dFrequency, 2) - 1.484514e-07 * m_dFrequency + 1.033573);
                    }
                }
                // Tested even when bit 16 is also set. Its factor then multiplies a value that
                // already carries the bit 16 factor.
                if ((m_uiStatus & 32u) == 32u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 10000: -2.44756e-04 + 2.943716e-04 + 1.000279 gives
                        // 1.0003286156. With bit 16 also set, the two factors combine to about
                        // 1.0005704016.
                        dMagnitudeValue = dMagnitudeValue * (-2.44756e-12 * Math.Pow(m_dFrequency, 2) + 2.943716e-08 * m_dFrequency + 1.000279);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (-9.366591e-13 * Math.Pow(m_dFrequency, 2) + 1.261196e-08 * m_dFrequency + 1.000444);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (-2.637435e-13 * Math.Pow(m_dFrequency, 2) - 1.700918e-07 * m_dFrequency + 1.01332);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (2.023409e-13 * Math.Pow(m_dFrequency, 2) - 6.19406e-07 * m_dFrequency + 1.118836);
                    }
                }
                // Bit 64 uses the same four bands as the other status blocks, each open at its low
                // edge and closed at its high edge.
                if ((m_uiStatus & 64u) == 64u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 5000: 3.2918625e-05 + 3.9358655e-05 + 0.9998779
                        // gives a factor of 0.99995017728.
                        dMagnitudeValue = dMagnitudeValue * (1.316745e-12 * Math.Pow(m_dFrequency, 2) + 7.871731e-09 * m_dFrequency + 0.9998779);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (1.194263e-13 * Math.Pow(m_dFrequency, 2) + 1.295647e-08 * m_dFrequency + 1.00014);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (2.203424e-13 * Math.Pow(m_dFrequency, 2) + 5.071849e-09 * m_dFrequency + 0.9996741);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 0.07292459 + 0.1545753 + 0.9627309 gives
                        // a factor of 1.19023079.
                        dMagnitudeValue = dMagnitudeValue * (7.292459e-14 * Math.Pow(m_dFrequency, 2) + 1.545753e-07 * m_dFrequency + 0.9627309);
                    }
                }
                // Bit 128 is the last factor applied. Because multiplication commutes, reordering
                // these four blocks would not change the product, apart from rounding.
                if ((m_uiStatus & 128u) == 128u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (7.677762e-13 * Math.Pow(m_dFrequency, 2) + 8.479345e-09 * m_dFrequency + 0.9997711);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (1.022878e-12 * Math.Pow(m_dFrequency, 2) - 2.298467e-08 * m_dFrequency + 1.00012);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dMagnitudeValue = dMagnitudeValue * (4.767827e-13 * Math.Pow(m_dFrequency, 2) + 1.125922e-07 * m_dFrequency + 0.9913375);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Only this top band of the bit 128 block uses a cubic; the other three
                        // bands are quadratic.
                        dMagnitudeValue = dMagnitudeValue * (-8.028328e-19 * Math.Pow(m_dFrequency, 3) + 1.543976e-12 * Math.Pow(m_dFrequency, 2) + -3.60555e-07 * m_dFrequency + 1.061815);
                    }
                }

                // The result is the stored magnitude times the base factor times each enabled
                // status factor. When nothing matched, it equals m_dMagnitude exactly.
                return dMagnitudeValue;
            }
        }
        /// The calibration phase.
        public Double Phase
        { /// Calculates the calibration phase value using scale and offset factors.
            // Mirrors the Magnitude structure, but each step subtracts an offset from the running
            // phase. A stored phase of zero therefore still comes back non-zero whenever a band
            // matches.
            get
            {
                // Falls back to the stored phase when no range block or band matches, before any
                // status offsets are applied.
                Double dPhaseValue = m_dPhase; /// To return a value.

                // Range 2 block. A positive offset lowers the returned phase and a negative offset
                // raises it.
                if (m_dIRange == 2)
                {
                    // Every range block uses this same offset formula at frequencies of 1 or
                    // below, so at those frequencies the phase correction does not depend on
                    // range. Example at frequency 1: the offset is 0.000968928, and at frequency 0
                    // it is 0.002284039.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 10: -0.03935141 + 0.08250004 - 0.006536411 gives an
                        // offset of 0.036612219, so a phase of 20 becomes 19.963387781.
                        dPhaseValue = m_dPhase - (-0.0003935141 * Math.Pow(m_dFrequency, 2) + 0.008250004 * m_dFrequency + -0.006536411);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 100: 0.02994215 - 0.07428469 + 0.04 gives an offset
                        // of -0.00434254, so a phase of 20 rises to 20.00434254.
                        dPhaseValue = m_dPhase - (2.994215e-06 * Math.Pow(m_dFrequency, 2) + -0.0007428469 * m_dFrequency + 0.04);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dPhaseValue = m_dPhase - (4.662992e-09 * Math.Pow(m_dFrequency, 2) + 8.051056e-05 * m_dFrequency + -0.007456209);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (-1.273038e-09 * Math.Pow(m_dFrequency, 2) + 0.0001076898 * m_dFrequency + -0.02668911);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Example at frequency 20000: -0.09990736 + 1.4601714 + 0.2400615 gives an
                        // offset of about 1.6003255.
                        dPhaseValue = m_dPhase - (-2.497684e-10 * Math.Pow(m_dFrequency, 2) + 7.300857e-05 * m_dFrequency + 0.2400615);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (8.301611e-12 * Math.Pow(m_dFrequency, 2) + 4.885599e-05 * m_dFrequency + 0.7837309);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (1.536181e-12 * Math.Pow(m_dFrequency, 2) + 5.062873e-05 * m_dFrequency + 0.6695348);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (-9.203979e-12 * Math.Pow(m_dFrequency, 2) + 5.613838e-05 * m_dFrequency + -0.03318063);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (2.060559e-12 * Math.Pow(m_dFrequency, 2) + 4.453962e-05 * m_dFrequency + 2.907067);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: -14.94751 + 70.81648 - 7.103809 gives an
                        // offset of 48.765161, much larger than in the lower bands.
                        dPhaseValue = m_dPhase - (-1.494751e-11 * Math.Pow(m_dFrequency, 2) + 7.081648e-05 * m_dFrequency + -7.103809);
                    }
                }
                else if (m_dIRange == 0.2)
                {
                    // Range 0.2 block. Most of its bands use a linear offset; only the top three
                    // add a quadratic term.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (7.208978e-05 * m_dFrequency + -0.0001869673);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 100: -0.01357278 - 0.003708569 gives an offset of
                        // -0.017281349, so a phase of 45 becomes 45.017281349.
                        dPhaseValue = m_dPhase - (-0.0001357278 * m_dFrequency + -0.003708569);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dPhaseValue = m_dPhase - (9.717681e-05 * m_dFrequency + -0.0110233);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (0.0001067953 * m_dFrequency + -0.02345742);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Example at frequency 20000: 1.9910196 + 0.05931504 gives an offset of
                        // 2.05033464.
                        dPhaseValue = m_dPhase - (9.955098e-05 * m_dFrequency + 0.05931504);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (9.837564e-05 * m_dFrequency + 0.1146209);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (9.540869e-05 * m_dFrequency + 0.4640406);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (-2.474862e-11 * Math.Pow(m_dFrequency, 2) + 0.0001057108 * m_dFrequency + -0.527394);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (-1.666369e-11 * Math.Pow(m_dFrequency, 2) + 9.675254e-05 * m_dFrequency + 1.884594);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        dPhaseValue = m_dPhase - (-1.700963e-11 * Math.Pow(m_dFrequency, 2) + 9.704028e-05 * m_dFrequency + 1.847477);
                    }
                }
                else if (m_dIRange == 0.02)
                {
                    // Range 0.02 block. It is linear up to 500000, and the top two bands are
                    // cubic.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (-0.0003954626 * m_dFrequency + -6.408807e-05);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dPhaseValue = m_dPhase - (-0.0001191776 * m_dFrequency + -0.00848869);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 1000: 0.07246197 - 0.01151154 gives an offset of
                        // 0.06095043, so a phase of 30 becomes 29.93904957.
                        dPhaseValue = m_dPhase - (7.246197e-05 * m_dFrequency + -0.01151154);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (8.515471e-05 * m_dFrequency + -0.02924171);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dPhaseValue = m_dPhase - (8.194289e-05 * m_dFrequency + 0.004264949);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (8.161772e-05 * m_dFrequency + 0.02417997);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (7.960899e-05 * m_dFrequency + 0.2586747);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (7.524579e-05 * m_dFrequency + 1.428931);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (6.816008e-17 * Math.Pow(m_dFrequency, 3) + -1.18475e-10 * Math.Pow(m_dFrequency, 2) + 0.0001407066 * m_dFrequency + -10.1201);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 106.7539 - 206.5468 + 206.665 - 26.32335
                        // gives an offset of 80.54875. The large terms mostly cancel, so
                        // coefficient precision matters here.
                        dPhaseValue = m_dPhase - (1.067539e-16 * Math.Pow(m_dFrequency, 3) + -2.065468e-10 * Math.Pow(m_dFrequency, 2) + 0.000206665 * m_dFrequency + -26.32335);
                    }
                }
                else if (m_dIRange == 0.002)
                {
                    // Range 0.002 block.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (-0.0003111606 * m_dFrequency + -0.0006591899);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dPhaseValue = m_dPhase - (-8.730776e-05 * m_dFrequency + -0.00829811);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 500: 0.056454 - 0.009467749 gives an offset of
                        // 0.046986251.
                        dPhaseValue = m_dPhase - (0.000112908 * m_dFrequency + -0.009467749);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (0.0001255204 * m_dFrequency + -0.02606606);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dPhaseValue = m_dPhase - (0.0001208906 * m_dFrequency + 0.02487497);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (-1.132845e-11 * Math.Pow(m_dFrequency, 2) + 0.0001212898 * m_dFrequency + 0.03639261);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (2.073363e-11 * Math.Pow(m_dFrequency, 2) + 0.0001123957 * m_dFrequency + 0.6161645);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (6.436403e-16 * Math.Pow(m_dFrequency, 3) + -5.31942e-10 * Math.Pow(m_dFrequency, 2) + 0.0002720701 * m_dFrequency + -14.74848);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        // Example at frequency 600000: -320.220432 + 1080.35424 - 989.256 +
                        // 327.1679 gives an offset of about 98.045708, the sum of terms each in
                        // the hundreds.
                        dPhaseValue = m_dPhase - (-1.482502e-15 * Math.Pow(m_dFrequency, 3) + 3.000984e-09 * Math.Pow(m_dFrequency, 2) + -0.00164876 * m_dFrequency + 327.1679);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        dPhaseValue = m_dPhase - (-5.005793e-10 * Math.Pow(m_dFrequency, 2) + 0.001079496 * m_dFrequency + -373.6836);
                    }
                }
                else if (m_dIRange == 0.0002)
                {
                    // Range 0.0002 block.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (-0.0002524808 * m_dFrequency + 0.0003810612);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dPhaseValue = m_dPhase - (7.728838e-05 * m_dFrequency + -0.008046606);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dPhaseValue = m_dPhase - (0.0002786566 * m_dFrequency + -0.0124948);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 5000: 1.4479285 - 0.02602611 gives an offset of
                        // 1.42190239.
                        dPhaseValue = m_dPhase - (0.0002895857 * m_dFrequency + -0.02602611);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dPhaseValue = m_dPhase - (0.000287405 * m_dFrequency - 0.03045421);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (4.957446e-10 * Math.Pow(m_dFrequency, 2) + 0.0002352406 * m_dFrequency + 1.331956);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (-5.329044e-20 * Math.Pow(m_dFrequency, 4) + 3.449609e-14 * Math.Pow(m_dFrequency, 3) + -6.599005e-09 * Math.Pow(m_dFrequency, 2) + 0.0008252623 * m_dFrequency - 15.93199);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        // Cubic band with a constant of -196.6029, which the frequency terms
                        // offset.
                        dPhaseValue = m_dPhase - (2.193686e-15 * Math.Pow(m_dFrequency, 3) + -3.52256e-09 * Math.Pow(m_dFrequency, 2) + 0.001968618 * m_dFrequency + -196.6029);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (1.899633e-16 * Math.Pow(m_dFrequency, 3) + -4.876965e-10 * Math.Pow(m_dFrequency, 2) + 0.0004591686 * m_dFrequency + 49.79958);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        dPhaseValue = m_dPhase - (1.178651e-16 * Math.Pow(m_dFrequency, 3) + -3.328618e-10 * Math.Pow(m_dFrequency, 2) + 0.0003509476 * m_dFrequency + 74.35277);
                    }
                }
                else if (m_dIRange == 0.00002)
                {
                    // Range 0.00002 block.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (0.0007270405 * m_dFrequency + -5.848075e-05);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        // Example at frequency 50: 0.04668912 - 0.00829597 gives an offset of
                        // 0.03839315.
                        dPhaseValue = m_dPhase - (0.0009337824 * m_dFrequency + -0.00829597);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dPhaseValue = m_dPhase - (0.001136453 * m_dFrequency + -0.01076403);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (0.001139152 * m_dFrequency + -0.01863511);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dPhaseValue = m_dPhase - (0.001199348 * m_dFrequency + -0.9863462);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (-5.723784e-09 * Math.Pow(m_dFrequency, 2) + 0.001883658 * m_dFrequency + -20.4605);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (-4.599762e-20 * Math.Pow(m_dFrequency, 4) + 4.735649e-14 * Math.Pow(m_dFrequency, 3) + -1.81566e-08 * Math.Pow(m_dFrequency, 2) + 0.003111222 * m_dFrequency + -61.33178);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (1.264587e-12 * Math.Pow(m_dFrequency, 2) + 3.611371e-05 * m_dFrequency + 132.8487);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (-3.472392e-11 * Math.Pow(m_dFrequency, 2) + 7.416829e-05 * m_dFrequency + 123.1801);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // The top band is linear. Example at frequency 1,000,000: 21.78566 +
                        // 142.9696 gives an offset of 164.75526.
                        dPhaseValue = m_dPhase - (2.178566e-05 * m_dFrequency + 142.9696);
                    }
                }
                else if (m_dIRange == 0.000002)
                {
                    // Range 0.000002 block.
                    if (m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        dPhaseValue = m_dPhase - (0.003030271 * m_dFrequency + -0.0007998794);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dPhaseValue = m_dPhase - (8.779658e-06 * Math.Pow(m_dFrequency, 2) + 0.002188251 * m_dFrequency + 0.01001433);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Example at frequency 500: 1.6928565 - 0.007993494 gives an offset of
                        // 1.684863006.
                        dPhaseValue = m_dPhase - (0.003385713 * m_dFrequency + -0.007993494);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = m_dPhase - (2.26398e-08 * Math.Pow(m_dFrequency, 2) + 0.003198081 * m_dFrequency + 0.195182);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        dPhaseValue = m_dPhase - (1.865215e-17 * Math.Pow(m_dFrequency, 4) + -2.441203e-12 * Math.Pow(m_dFrequency, 3) + 5.352527e-08 * Math.Pow(m_dFrequency, 2) + 0.003476468 * m_dFrequency + -3.516921);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (-3.764094e-18 * Math.Pow(m_dFrequency, 4) + 1.479165e-12 * Math.Pow(m_dFrequency, 3) + -2.049103e-07 * Math.Pow(m_dFrequency, 2) + 0.01123605 * m_dFrequency + -94.97842);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (7.348993e-20 * Math.Pow(m_dFrequency, 4) + -6.953897e-14 * Math.Pow(m_dFrequency, 3) + 2.389565e-08 * Math.Pow(m_dFrequency, 2) + -0.003363838 * m_dFrequency + 242.7535);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = m_dPhase - (-1.308612e-10 * Math.Pow(m_dFrequency, 2) + 0.0002186826 * m_dFrequency + 48.69403);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (-5.980475e-11 * Math.Pow(m_dFrequency, 2) + 0.0001469653 * m_dFrequency + 66.13078);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Cubic band with a constant of 792.4873 that the negative linear term
                        // largely cancels across the band.
                        dPhaseValue = m_dPhase - (-1.587555e-15 * Math.Pow(m_dFrequency, 3) + 3.643016e-09 * Math.Pow(m_dFrequency, 2) + -0.00270626 * m_dFrequency + 792.4873);
                    }
                }
                else if (m_dIRange == 0.0000002 || m_dIRange == 0.00000002 || m_dIRange == 0.000000002)
                {
                    // Shared table for the three smallest ranges. For phase, the two lowest bands
                    // use the same formula, so the split at 0.1 gives the same offset on both
                    // sides.
                    if (m_dFrequency <= 0.1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 0.1 && m_dFrequency <= 1)
                    {
                        dPhaseValue = m_dPhase - (-0.001315111 * m_dFrequency + 0.002284039);
                    }
                    else if (m_dFrequency > 1 && m_dFrequency <= 10)
                    {
                        // Example at frequency 10: 0.2707956 - 0.001468623 gives an offset of
                        // 0.269326977.
                        dPhaseValue = m_dPhase - (0.02707956 * m_dFrequency + -0.001468623);
                    }
                    else if (m_dFrequency > 10 && m_dFrequency <= 100)
                    {
                        dPhaseValue = m_dPhase - (0.02698973 * m_dFrequency + -0.01141265);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        dPhaseValue = m_dPhase - (-3.383471e-06 * Math.Pow(m_dFrequency, 2) + 0.02917059 * m_dFrequency + -0.2501443);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Fifth-degree band.
                        dPhaseValue = m_dPhase - (1.42568e-18 * Math.Pow(m_dFrequency, 5) + -5.84301e-14 * Math.Pow(m_dFrequency, 4) + 9.476829e-10 * Math.Pow(m_dFrequency, 3) + -7.908219e-06 * Math.Pow(m_dFrequency, 2) + 0.03583455 * m_dFrequency + -3.209876);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 50000)
                    {
                        // Sixth-degree band with a constant of 38.75658.
                        dPhaseValue = m_dPhase - (-6.285848e-27 * Math.Pow(m_dFrequency, 6) + 2.415382e-21 * Math.Pow(m_dFrequency, 5) + -3.338615e-16 * Math.Pow(m_dFrequency, 4) + 2.175533e-11 * Math.Pow(m_dFrequency, 3) + -6.795312e-07 * Math.Pow(m_dFrequency, 2) + 0.0080745 * m_dFrequency + 38.75658);
                    }
                    else if (m_dFrequency > 50000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = m_dPhase - (-4.716878e-14 * Math.Pow(m_dFrequency, 3) + 1.354578e-08 * Math.Pow(m_dFrequency, 2) + -0.0009379769 * m_dFrequency + 52.0328);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 250000)
                    {
                        dPhaseValue = m_dPhase - (1.432739e-16 * Math.Pow(m_dFrequency, 3) + -5.529783e-10 * Math.Pow(m_dFrequency, 2) + 0.0004573075 * m_dFrequency + 6.140465);
                    }
                    else if (m_dFrequency > 250000 && m_dFrequency <= 500000)
                    {
                        // Example at frequency 500000: -52.672525 + 148.5122 + 26.51078 gives an
                        // offset of 122.350455.
                        dPhaseValue = m_dPhase - (-2.106901e-10 * Math.Pow(m_dFrequency, 2) + 0.0002970244 * m_dFrequency + 26.51078);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 750000)
                    {
                        dPhaseValue = m_dPhase - (-8.099176e-11 * Math.Pow(m_dFrequency, 2) + 0.0001667145 * m_dFrequency + 58.34664);
                    }
                    else if (m_dFrequency > 750000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 37.94546 - 23.72207 + 133.3682 gives an
                        // offset of 147.59159.
                        dPhaseValue = m_dPhase - (3.794546e-11 * Math.Pow(m_dFrequency, 2) + -2.372207e-05 * m_dFrequency + 133.3682);
                    }
                }
                //  Apply the TIA offset factors here
                if ((m_uiStatus & 16u) == 16u)
                {
                    // As with the magnitude factors, the status offsets act only for frequencies
                    // in (1000, 1,000,000], and each set bit subtracts its own offset from the
                    // running value. Example for bit 16 at frequency 5000: 0.024385865 -
                    // 0.002884118 gives an offset of 0.021501747.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = dPhaseValue - (4.877173e-06 * m_dFrequency - 0.002884118);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // Example at frequency 20000: 0.0525136 + 0.02333623 gives an offset of
                        // 0.07584983.
                        dPhaseValue = dPhaseValue - (2.62568e-06 * m_dFrequency + 0.02333623);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = dPhaseValue - (-5.69937e-18 * Math.Pow(m_dFrequency, 3) - 1.68609e-12 * Math.Pow(m_dFrequency, 2) + 3.876554e-06 * m_dFrequency - 0.09098895);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: -12.72525 + 10.50368 - 1.343994 gives an
                        // offset of -3.565564, which raises the phase.
                        dPhaseValue = dPhaseValue - (-1.272525e-11 * Math.Pow(m_dFrequency, 2) + 1.050368e-05 * m_dFrequency - 1.343994);
                    }
                }
                // Separate from the bit 16 test, so both offsets are subtracted when both bits are
                // set.
                if ((m_uiStatus & 32u) == 32u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 5000: 0.10123335 - 0.002263818 gives an offset of
                        // 0.098969532.
                        dPhaseValue = dPhaseValue - (2.024667e-05 * m_dFrequency - 0.002263818);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = dPhaseValue - (2.009583e-05 * m_dFrequency + 0.001270461);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = dPhaseValue - (-1.019461e-17 * Math.Pow(m_dFrequency, 3) - 1.829229e-11 * Math.Pow(m_dFrequency, 2) + 2.217268e-05 * m_dFrequency - 0.0192814);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        dPhaseValue = dPhaseValue - (-3.163173e-11 * Math.Pow(m_dFrequency, 2) + 2.710596e-05 * m_dFrequency - 0.4591412);
                    }
                }
                // Bit 64 offsets are mostly negative at the lower bands, so they raise the phase.
                if ((m_uiStatus & 64u) == 64u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Example at frequency 5000: -0.030832215 - 0.003828421 gives an offset of
                        // -0.034660636.
                        dPhaseValue = dPhaseValue - (-6.166443e-06 * m_dFrequency - 0.003828421);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // The constant term is on the order of 1e-22, so at frequency 20000 the
                        // offset is in practice -4.983367e-06 × 20000 = -0.09966734.
                        dPhaseValue = dPhaseValue - (-4.983367e-06 * m_dFrequency - 2.111284e-22);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = dPhaseValue - (1.173489e-17 * Math.Pow(m_dFrequency, 3) - 2.061784e-12 * Math.Pow(m_dFrequency, 2) - 5.063704e-06 * m_dFrequency - 0.00144165);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        dPhaseValue = dPhaseValue - (1.735648e-11 * Math.Pow(m_dFrequency, 2) - 1.606834e-05 * m_dFrequency + 2.076552);
                    }
                }
                // Bit 128 is the last offset applied. Subtraction of independent offsets can be
                // reordered without changing the sum, apart from rounding.
                if ((m_uiStatus & 128u) == 128u)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        dPhaseValue = dPhaseValue - (-2.037677e-05 * m_dFrequency - 0.002758802);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dPhaseValue = dPhaseValue - (-2.091294e-05 * m_dFrequency + 0.002074699);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        dPhaseValue = dPhaseValue - (1.353925e-17 * Math.Pow(m_dFrequency, 3) + 1.640729e-11 * Math.Pow(m_dFrequency, 2) - 2.21146e-05 * m_dFrequency - 0.06474097);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Example at frequency 1,000,000: 34.28794 - 29.57971 + 0.9030703 gives an
                        // offset of 5.6113003.
                        dPhaseValue = dPhaseValue - (3.428794e-11 * Math.Pow(m_dFrequency, 2) - 2.957971e-05 * m_dFrequency + 0.9030703);
                    }
                }

                // The result is the stored phase minus the band offset minus each enabled status
                // offset. When nothing matched, it is m_dPhase exactly.
                return dPhaseValue;
            }
        }
        /// The calibration real value.
        public Double Real
        { /// Calibration real value computed from the using calibration magnitude and phase.
            // Dividing by 57.295779, about 180/π, turns the phase from degrees into the radians
            // that Math.Cos expects. Example: magnitude 10 and phase 60 give 10 × cos(1.0472) = 5.
            get { return this.Magnitude * Math.Cos(this.Phase / 57.295779); }
        }
        /// The calibration imaginary value.
        public Double Imaginary
        { /// Calibration imaginary value computed from the using calibration magnitude and phase.
            // Uses the same conversion as Real. With magnitude 10 and phase 60 it gives 10 ×
            // sin(1.0472), about 8.660, and Real² + Imaginary² equals Magnitude².
            get { return this.Magnitude * Math.Sin(this.Phase / 57.295779); }
        }
    }
}
