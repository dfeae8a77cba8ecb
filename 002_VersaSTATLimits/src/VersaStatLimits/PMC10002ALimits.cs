/*
 * Adds nothing to PMC1000Limits, so it reports the "PMC-1000" name and limits.
 */
namespace VersaStatLimits
{
	public class PMC10002ALimits:PMC1000Limits
	{
		#region Constructors
    
		public PMC10002ALimits()
		{
		}

		#endregion

	}
}
