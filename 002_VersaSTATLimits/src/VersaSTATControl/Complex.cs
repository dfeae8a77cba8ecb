namespace VersaSTATControl
{
	using System;

	/// <summary>
	/// Complex number for the admittance and capacitance data types of VersaSTATData.
	/// </summary>
	internal class Complex
	{
		private double m_dReal;
		private double m_dImaginary;

		public Complex(double dReal, double dImaginary)
		{
			m_dReal = dReal;
			m_dImaginary = dImaginary;
		}

		public double Real
		{
			get
			{
				return m_dReal;
			}
		}

		public double Imaginary
		{
			get
			{
				return m_dImaginary;
			}
		}

		/// <summary>
		/// Modulus.
		/// </summary>
		public double Radius
		{
			get
			{
				return Math.Sqrt(m_dReal * m_dReal + m_dImaginary * m_dImaginary);
			}
		}

		/// <summary>
		/// Argument in radians (-pi to pi); VersaSTATData turns it into degrees with *360/Math.PI/2.
		/// </summary>
		public double Angle
		{
			get
			{
				// Atan2 keeps the quadrant, so 0−1i gives −π/2 and −1+0i gives π, where
				// Atan(Imag/Real) could not tell these apart.
				return Math.Atan2(m_dImaginary, m_dReal);
			}
		}

		/// <summary>
		/// (a+bi)(c+di) = (ac−bd) + (ad+bc)i; e.g. (1+2i)(3+4i) = −5+10i.
		/// </summary>
		public static Complex operator *(Complex a, Complex b)
		{
			return new Complex(a.m_dReal * b.m_dReal - a.m_dImaginary * b.m_dImaginary,
				a.m_dReal * b.m_dImaginary + a.m_dImaginary * b.m_dReal);
		}

		public static Complex operator /(Complex a, Complex b)
		{
			// Multiplies by the conjugate of b over |b|², e.g. 1/(0+2i) = 0−0.5i. A zero b makes
			// the denominator 0, so both parts come out NaN or infinite rather than throwing.
			double dDenominator = b.m_dReal * b.m_dReal + b.m_dImaginary * b.m_dImaginary;
			return new Complex((a.m_dReal * b.m_dReal + a.m_dImaginary * b.m_dImaginary) / dDenominator,
				(a.m_dImaginary * b.m_dReal - a.m_dReal * b.m_dImaginary) / dDenominator);
		}
	}
}
