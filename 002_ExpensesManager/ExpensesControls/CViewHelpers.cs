using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonClasses;

namespace ExpensesControls
{
	/// <summary>
	/// What the views share: account and person lists, the shared date range, money in the
	/// configured currency, sortable list columns, and database events brought to the UI thread.
	/// </summary>
	static class CViewHelpers
	{
		public static void fillAccounts(ComboBox _combo, CDatabaseManipulator _db, string _none)
		{
			_fill(_combo, _none, _db.getBankAccounts().Select(a => new ComboBoxItem(a.m_display_name, a.m_account_id)));
		}

		public static void fillPersons(ComboBox _combo, CDatabaseManipulator _db, string _none)
		{
			_fill(_combo, _none, _db.getPersons().Select(p => new ComboBoxItem(p.m_display_name, p.m_person_id)));
		}

		static void _fill(ComboBox _combo, string _none, IEnumerable<ComboBoxItem> _items)
		{
			uint v_selected = selectedId(_combo);
			_combo.Items.Clear();
			_combo.Items.Add(new ComboBoxItem(_none, 0u));
			_combo.Items.AddRange(_items.ToArray());
			selectId(_combo, v_selected);
		}

		public static uint selectedId(ComboBox _combo)
		{
			ComboBoxItem v_item = _combo.SelectedItem as ComboBoxItem;
			return v_item == null ? 0 : (uint)v_item.Tag;
		}

		public static void selectId(ComboBox _combo, uint _id)
		{
			_combo.SelectedItem = _combo.Items.Cast<ComboBoxItem>().FirstOrDefault(i => (uint)i.Tag == _id) ?? (_combo.Items.Count > 0 ? _combo.Items[0] : null);
		}

		/// <summary>
		/// The display names of the bank accounts (when _accounts) or of the persons, by id.
		/// </summary>
		public static Dictionary<uint, string> names(CDatabaseManipulator _db, bool _accounts)
		{
			return _accounts ? _db.getBankAccounts().ToDictionary(a => a.m_account_id, a => a.m_display_name) : _db.getPersons().ToDictionary(p => p.m_person_id, p => p.m_display_name);
		}

		public static string name(Dictionary<uint, string> _names, uint _id)
		{
			string v_name;
			return _names.TryGetValue(_id, out v_name) ? v_name : "";
		}

		public static string currency(AppConfiguration _cfg)
		{
			return (_cfg == null ? null : _cfg.DefaultCurrencyIso) ?? UIConverters.MoneySymbols.getCurrentCurrencyIso();
		}

		public static string money(AppConfiguration _cfg, double _value)
		{
			return UIConverters.moneyToString(_value, currency(_cfg));
		}

		public static DateTime rangeStart(CAppCommonGUIElements _gui)
		{
			return _gui.m_time_range.m_enable_start_time ? _gui.m_time_range.m_start_time.Date : DateTime.MinValue;
		}

		public static DateTime rangeEnd(CAppCommonGUIElements _gui)
		{
			return _gui.m_time_range.m_enable_end_time ? _gui.m_time_range.m_end_time.Date : DateTime.MaxValue.Date;
		}

		/// <summary>
		/// Date pickers of the shared range: they show it when shown, and a change the user makes goes
		/// into it and calls _changed.
		/// </summary>
		public static void bindRange(DateTimePicker _start, DateTimePicker _end, Func<CAppCommonGUIElements> _gui, Action _changed)
		{
			bool v_showing = false;
			EventHandler v_picked = (s, e) =>
			{
				if (!v_showing && _gui() != null && _gui().m_time_range.checkIfDateChanged(_start, _end))
					_changed();
			};
			_start.ValueChanged += v_picked;
			_end.ValueChanged += v_picked;
			_start.VisibleChanged += (s, e) =>
			{
				if (_gui() != null && _start.Visible)
				{
					v_showing = true;
					_gui().m_time_range.copyToControls(_start, _end);
					v_showing = false;
				}
			};
		}

		/// <summary>
		/// A column sorted by a key of the items' Tag objects.
		/// </summary>
		public static void addColumn<T>(ListView _view, string _text, int _width, Func<T, IComparable> _key)
		{
			_view.Columns.Add(_text, _width).Tag = new ListViewColumnSorter.CComparer((a, b) => _key((T)((ListViewItem)a).Tag).CompareTo(_key((T)((ListViewItem)b).Tag)));
		}

		public static List<T> selectedTags<T>(ListView _view)
		{
			return _view.SelectedItems.Cast<ListViewItem>().Select(i => (T)i.Tag).ToList();
		}

		public static ListViewItem addItem(ListView _view, object _tag, params string[] _texts)
		{
			ListViewItem v_item = new ListViewItem(_texts) { Tag = _tag };
			_view.Items.Add(v_item);
			return v_item;
		}

		/// <summary>
		/// A database event handler that runs _action on the UI thread of _control, since the example
		/// data generator raises events from its worker thread, and only while _control is shown; it
		/// runs again when _control is shown.
		/// </summary>
		public static CDatabaseManipulator.DGVoidFunct onUiThread(Control _control, Action _action)
		{
			Action v_shown = () =>
			{
				if (_control.Visible)
					_action();
			};
			_control.VisibleChanged += (s, e) => v_shown();
			return () =>
			{
				if (_control.InvokeRequired)
					_control.BeginInvoke(v_shown);
				else
					v_shown();
			};
		}

		/// <summary>
		/// Mono's TableLayoutPanel gives each control of a cell a cell of its own, hidden ones too: a
		/// view that shares its cell with others puts itself first while it is the visible one.
		/// </summary>
		public static void firstInTableCell(Control _view)
		{
			_view.ParentChanged += (s, e) =>
			{
				if (_view.Parent is TableLayoutPanel)
					_view.Parent.Layout += (sender, args) =>
					{
						if (_view.Visible && _view.Parent != null && _view.Parent.Controls.GetChildIndex(_view) != 0)
							_view.Parent.Controls.SetChildIndex(_view, 0);
					};
			};
		}

		public static bool ask(Control _owner, string _question)
		{
			return MessageBox.Show(_owner, _question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}
	}
}
