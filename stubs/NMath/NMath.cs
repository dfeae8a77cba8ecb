// Stand-in for CenterSpace NMath (commercial, not served by any registry here), holding only
// what the AC calibration classes of 002_VersaSTATLimits call: DoubleVector(string),
// Polynomial(DoubleVector), OneVariableFunction.Evaluate(double) and the namespace
// CenterSpace.NMath.Analysis. Polynomials are evaluated by MathNet.Numerics.
using System;
using System.Globalization;
using System.Linq;

namespace CenterSpace.NMath.Core
{
    public class DoubleVector
    {
        internal readonly double[] Elements;

        // Text such as "[ 1.0025 1.68E-07 ]", numbers written in the current culture.
        public DoubleVector(string text)
        {
            Elements = text.Trim().TrimStart('[').TrimEnd(']')
                .Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => double.Parse(n, NumberStyles.Float, CultureInfo.CurrentCulture))
                .ToArray();
        }
    }

    public abstract class OneVariableFunction
    {
        public abstract double Evaluate(double x);
    }

    // Coefficients lowest power first.
    public class Polynomial : OneVariableFunction
    {
        private readonly MathNet.Numerics.Polynomial m_Poly;

        public Polynomial(DoubleVector coefficients)
        {
            m_Poly = new MathNet.Numerics.Polynomial(coefficients.Elements);
        }

        public override double Evaluate(double x) => m_Poly.Evaluate(x);
    }
}

namespace CenterSpace.NMath.Analysis
{
    // Only so that the namespace exists for the callers' using directive.
    internal static class NamespaceAnchor { }
}
