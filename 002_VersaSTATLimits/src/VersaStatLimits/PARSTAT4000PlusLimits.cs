/*
 * Keeps every PARSTAT4000 limit and changes only the name and the maximum frequency, which doubles
 * from 5E6 to 10E6.
 */
namespace VersaStatLimits
{
	public class PARSTAT4000PlusLimits:PARSTAT4000Limits
	{
		#region Constructor

		public PARSTAT4000PlusLimits()
		{
			m_strName="PARSTAT4000Plus";			
		}

		#endregion

		#region Properties

		public override double MaxFrequency
		{
			get
			{
				return 10E6;
			}
		}

		#endregion
				
	}
}
