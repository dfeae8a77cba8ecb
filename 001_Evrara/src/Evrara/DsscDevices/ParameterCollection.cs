using System.Collections.Generic;

namespace JalviRel.DsscDevices
{
	/// <summary>
	/// A device's parameters as the host sees them: it can read them but not add any.
	/// </summary>
	public class ParameterCollection
	{
		private List<Parameter> m_Items;

		private ParameterCollection(List<Parameter> items)
		{
			m_Items = items;
		}

		public Parameter this[int index]
		{
			get { return m_Items[index]; }
		}

		/// <summary>
		/// The device's own collection; ReadOnlyCollection shows the same parameters to the host.
		/// </summary>
		public class EditableParameterCollection : ParameterCollection
		{
			public EditableParameterCollection()
				: base(new List<Parameter>())
			{
			}

			public void Add(Parameter parameter)
			{
				m_Items.Add(parameter);
			}

			public ParameterCollection ReadOnlyCollection
			{
				get { return new ParameterCollection(m_Items); }
			}
		}
	}
}
