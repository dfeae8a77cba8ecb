/*
 * Identical to the PARSTAT4000Plus low-current limits, because the constructor adds nothing,
 * including no name.
 */
namespace VersaStatLimits
{
	public class PARSTAT4000AwithLCILimits:PARSTAT4000PluswithLCILimits
	{
		public PARSTAT4000AwithLCILimits()
		{
		}
	}
}
