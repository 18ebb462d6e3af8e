/*
 * Represents a reminder offset in days, weeks or months, written as a unit letter followed by the
 * count, such as "W2". fromString parses that text into a new instance, StringRepresentation
 * writes it back, and calculate subtracts the offset from a base date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonClasses
{
    public class Reminder 
    {
        private static readonly Dictionary<ReminderUnit, string> UNIT_CODES = new Dictionary<ReminderUnit, string>
        {
            {ReminderUnit.DAYS, "D"},
            {ReminderUnit.WEEKS, "W"},
            {ReminderUnit.MONTHS, "M"}
        };
        /// <summary>
        /// Derived from UNIT_CODES so parsing and StringRepresentation share one mapping.
        /// </summary>
        private static readonly Dictionary<string, ReminderUnit> REVERSE_UNIT_CODES = UNIT_CODES.ToDictionary(x => x.Value, x => x.Key);

        public enum ReminderUnit
        {
            DAYS,
            WEEKS,
            MONTHS
        }

        private UInt32 m_value;
        public UInt32 Value { get { return m_value; } set { m_value = value; } }

        private ReminderUnit m_unit;

        public ReminderUnit Unit { get { return m_unit; } set { m_unit = value; } }

        public string StringRepresentation
        {
            get { return UNIT_CODES[Unit] + m_value; }
        }

        public static Reminder fromString(string textRepresentation)
        {
            Reminder reminder = new Reminder();
            fromStringRepresentation(reminder, textRepresentation);
            return reminder;
        }

        /// <summary>
        /// Moves backwards from baseDate; for "W2" the result is 14 days earlier.
        /// </summary>
        public DateTime calculate(DateTime baseDate)
        {
            switch (Unit)
            {
                case ReminderUnit.DAYS:
                    // Value is unsigned, so negation first promotes it to long.
                    return baseDate.AddDays(-Value);
                case ReminderUnit.WEEKS:
                    return baseDate.AddDays(-Value * 7);
                case ReminderUnit.MONTHS:
                    return baseDate.AddMonths((int)-Value);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void fromStringRepresentation(Reminder reminder, string textRepresentation)
        {
            bool result = false;
            // Requires at least one character after the unit letter; the lookup writes the unit
            // straight into the reminder.
            if(textRepresentation.Length > 1 && REVERSE_UNIT_CODES.TryGetValue(textRepresentation.Substring(0, 1), out reminder.m_unit))
            {
                result = UInt32.TryParse(textRepresentation.Substring(1), out reminder.m_value);
            }
            // An unknown letter, too-short text or non-numeric count all end here.
            if(!result)
            { 
                throw new ArgumentException("Incorrect string representation for period");
            }
        }
    }
}
