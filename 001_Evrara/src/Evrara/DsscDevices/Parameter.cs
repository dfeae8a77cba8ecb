using System;

namespace JalviRel.DsscDevices
{
	/// <summary>
	/// A value of a device that the user sets (its set point), within Min and Max.
	/// </summary>
	public class Parameter
	{
		private string m_Name;
		private string m_Unit;
		private double m_Min;
		private double m_Max;
		private double m_SetPoint;
		private bool m_bIsAtSetPoint;

		// description: the fifth argument (Tls10Device passes null); not kept, nothing reads it
		public Parameter(string name, string unit, double min, double max, string description)
		{
			m_Name = name;
			m_Unit = unit;
			m_Min = min;
			m_Max = max;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public string Unit
		{
			get { return m_Unit; }
		}

		public double Min
		{
			get { return m_Min; }
		}

		public double Max
		{
			get { return m_Max; }
		}

		/// <summary>
		/// Raises ValidatingSetPoint first; a cancelled value is not taken. A taken value
		/// raises SetPointChanged and is not reached until SetPointHasNowBeenReached.
		/// </summary>
		public double SetPoint
		{
			get { return m_SetPoint; }
			set
			{
				ValidatingSetPointEventArgs e = new ValidatingSetPointEventArgs(value);
				if (ValidatingSetPoint != null)
					ValidatingSetPoint(this, e);
				if (e.Cancel)
					return;

				m_SetPoint = value;
				m_bIsAtSetPoint = false;
				if (SetPointChanged != null)
					SetPointChanged(this, EventArgs.Empty);
			}
		}

		public bool IsAtSetPoint
		{
			get { return m_bIsAtSetPoint; }
		}

		public void SetPointHasNowBeenReached()
		{
			m_bIsAtSetPoint = true;
		}

		public event EventHandler<ValidatingSetPointEventArgs> ValidatingSetPoint;
		public event EventHandler SetPointChanged;

		public class ValidatingSetPointEventArgs : EventArgs
		{
			private double m_Value;
			private bool m_bCancel;

			public ValidatingSetPointEventArgs(double value)
			{
				m_Value = value;
			}

			public double Value
			{
				get { return m_Value; }
			}

			public bool Cancel
			{
				get { return m_bCancel; }
				set { m_bCancel = value; }
			}
		}
	}
}
