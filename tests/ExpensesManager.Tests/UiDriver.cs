using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tests share windows, the test host's folder and environment variables: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExpensesManager.Tests
{
    // Drives windows under Xvfb: shows a view in a plain form, and fills and closes modal dialogs
    // from Application.Idle while the code under test waits in ShowDialog.
    static class UiDriver
    {
        public static Form show(Control _view)
        {
            Form v_form = new Form { Width = 800, Height = 600 };
            _view.Dock = DockStyle.Fill;
            v_form.Controls.Add(_view);
            v_form.Show();
            Application.DoEvents();
            return v_form;
        }

        public static T find<T>(Control _root, string _name) where T : Control
        {
            return (T)_root.Controls.Find(_name, true).Single();
        }

        // Runs _action; each modal form that opens meanwhile is handed, in turn, to the next of _handlers.
        public static void withDialogs(Action _action, params Action<Form>[] _handlers)
        {
            int v_next = 0;
            EventHandler v_idle = (s, e) =>
            {
                Form v_modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (v_modal != null && v_modal.Tag as string != "handled" && v_next < _handlers.Length)
                {
                    v_modal.Tag = "handled";
                    _handlers[v_next++](v_modal);
                }
            };
            Application.Idle += v_idle;
            try
            {
                _action();
            }
            finally
            {
                Application.Idle -= v_idle;
            }
            Assert.Equal(_handlers.Length, v_next);
        }

        // The answer Yes to a question box.
        public static void yes(Form _box)
        {
            _box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
        }

        public static void click(Control _root, string _button)
        {
            find<Button>(_root, _button).PerformClick();
            Application.DoEvents();
        }

        public static void select(ListView _list, Func<ListViewItem, bool> _which)
        {
            foreach (ListViewItem v_item in _list.Items)
                v_item.Selected = _which(v_item);
        }
    }
}
