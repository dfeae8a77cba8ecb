/*
 * Reuses every PMC-1000 2A low-current limit and changes only the reported name.
 */
namespace VersaStatLimits
{
	public class P3KADXCH1withLCILimits:PMC10002AwithLCILimits
	{
		public P3KADXCH1withLCILimits()
		{
			m_strName="P3KA-DX-CH1";
		}
	}
}
