/*
 * Holds a date range with separate on/off flags for each end, and keeps it in step with a pair of
 * DateTimePicker controls. changeDate and checkIfDateChanged copy the control state into the
 * fields. copyToControls writes the fields back out to the controls. checkIfChanged only compares
 * the two.
 */
using System;
using System.Windows.Forms;


namespace CommonClasses
{
	public class CAppCommonGUIElements
	{
		public CTimeRange m_time_range = new CTimeRange();

		public class CTimeRange
		{
			public DateTime m_start_time;
			public DateTime m_end_time;
			public bool m_enable_start_time;
			public bool m_enable_end_time = true;

			public CTimeRange()
				: this(false)
			{
			}
			/// <summary>
			/// With _empty true, both times stay at default(DateTime). Otherwise the range runs
			/// from one month before today up to today. In both cases, both ends are enabled.
			/// </summary>
			public CTimeRange(bool _empty)
			{
				if (!_empty)
				{
					m_start_time = DateTime.Today.AddMonths(-1);
					m_end_time = DateTime.Today;
				}
				m_enable_start_time = m_enable_end_time = true;
			}

			public void changeDate(DateTimePicker _time_start, DateTimePicker _time_end)
			{
				// takes changes from GUI and copy it to variables m_time_range
				m_start_time = _time_start.Value;
				m_end_time = _time_end.Value;

				m_enable_start_time = _time_start.Checked;
				m_enable_end_time = _time_end.Checked;
			}
			/// <summary>
			/// Assigns to a control only where it differs from the stored field, and sets both
			/// values before either Checked flag.
			/// </summary>
			public void copyToControls(DateTimePicker _time_start, DateTimePicker _time_end)
			{
				// copy data to elements in GUI
				if (m_start_time != _time_start.Value)
					_time_start.Value = new DateTime(m_start_time.Ticks);

				if (m_end_time != _time_end.Value)
					_time_end.Value = new DateTime(m_end_time.Ticks);

				if (m_enable_start_time != _time_start.Checked)
					_time_start.Checked = m_enable_start_time;

				if (m_enable_end_time != _time_end.Checked)
					_time_end.Checked = m_enable_end_time;
			}

			/// <summary>
			/// Compares all four control states with the fields without writing anything, and
			/// returns true if any one differs.
			/// </summary>
			public bool checkIfChanged(DateTimePicker _time_start, DateTimePicker _time_end)
			{
				// isn't operation changing state
				bool changed = false;
				if (m_start_time != _time_start.Value)
					changed = true;

				if (m_enable_start_time != _time_start.Checked)
					changed = true;

				if (m_end_time != _time_end.Value)
					changed = true;

				if (m_enable_end_time != _time_end.Checked)
					changed = true;

				return changed;
			}

			/// <summary>
			/// Does the same four comparisons as checkIfChanged, but also stores each differing
			/// control state, so a second call with unchanged controls returns false.
			/// </summary>
			public bool checkIfDateChanged(DateTimePicker _time_start, DateTimePicker _time_end)
			{
				bool changed = false;
				if (m_start_time != _time_start.Value)
				{
					m_start_time = _time_start.Value;
					changed = true;
				}

				if (m_enable_start_time != _time_start.Checked)
				{
					m_enable_start_time = _time_start.Checked;
					changed = true;
				}

				if (m_end_time != _time_end.Value)
				{
					m_end_time = new DateTime(_time_end.Value.Ticks);
					changed = true;
				}

				if (m_enable_end_time != _time_end.Checked)
				{
					m_enable_end_time = _time_end.Checked;
					changed = true;
				}

				return changed;
			}
		}
	}
}
