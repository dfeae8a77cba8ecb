/*
 * Renames the PMC-2000 limits to "PMC-2000A" and offers two voltage ranges, ±6V and ±30V.
 */
namespace VersaStatLimits
{
	public class PMC2000ALimits:PMC2000Limits
	{
		#region Constructor

		public PMC2000ALimits()
		{
			m_strName="PMC-2000A";
			VoltageRanges=new string[]{"+/-6V","+/-30V"};			
		}

		#endregion
				
	}
}
