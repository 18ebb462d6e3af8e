// Stand-in for the recurrence library that PendingTransactionsCalculator calls. Its pattern text is
// its own: "start=2026-01-31;every=1;unit=M;end=2026-12-31" or, with a number of times instead of an
// end date, "start=2026-01-05;every=2;unit=W;count=10". Units: D (days), W (weeks), M (months);
// every is 1 or more. Values holds every occurrence from the start on, so it is always finite; an
// empty pattern (as an upgraded database holds) has none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace RecurrenceGenerator
{
    public class RecurrenceValues
    {
        public List<DateTime> Values = new List<DateTime>();
    }

    public static class RecurrenceHelper
    {
        public static RecurrenceValues GetRecurrenceValues(string _pattern)
        {
            if (_pattern.Length == 0)
                return new RecurrenceValues();
            Dictionary<string, string> v_parts = _pattern.Split(';').Select(p => p.Split('=')).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            DateTime v_start = DateTime.ParseExact(v_parts["start"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            int v_every = int.Parse(v_parts["every"], CultureInfo.InvariantCulture);
            string v_unit = v_parts["unit"];
            if (v_every < 1 || !(v_parts.ContainsKey("end") || v_parts.ContainsKey("count")) || "DWM".IndexOf(v_unit, StringComparison.Ordinal) < 0 || v_unit.Length != 1)
                throw new ArgumentException("Incorrect recurrence pattern: " + _pattern);
            DateTime v_end = v_parts.ContainsKey("end") ? DateTime.ParseExact(v_parts["end"], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.MaxValue;
            int v_count = v_parts.ContainsKey("count") ? int.Parse(v_parts["count"], CultureInfo.InvariantCulture) : int.MaxValue;
            RecurrenceValues v_values = new RecurrenceValues();
            for (int i = 0; i < v_count; i++)
            {
                DateTime v_date = v_unit == "D" ? v_start.AddDays(i * v_every) : v_unit == "W" ? v_start.AddDays(7 * i * v_every) : v_start.AddMonths(i * v_every);
                if (v_date > v_end)
                    break;
                v_values.Values.Add(v_date);
            }
            return v_values;
        }
    }
}
