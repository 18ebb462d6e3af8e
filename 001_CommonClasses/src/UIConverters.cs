/*
 * Formatting helpers for the UI. MoneySymbols builds, once per process, a map from ISO currency
 * code to the first specific culture whose region uses it, and answers symbol and name lookups
 * from that map. The money formatters keep the current culture's number layout and only swap in
 * the requested currency's symbol. Month and weekday names come from formatting a fixed date in
 * the requested culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;

namespace CommonClasses
{
    public class UIConverters
    {
        public static class MoneySymbols
        {
            /// <summary>
            /// Filled once by the static constructor and only read afterwards.
            /// </summary>
            private static readonly Dictionary<string, CultureInfo> moneyMap;

            static MoneySymbols()
            {
                moneyMap = new Dictionary<string, CultureInfo>();

                calculateAllMoneySymbols();
            }

            private static void calculateAllMoneySymbols()
            {
                moneyMap.Clear();

                foreach (CultureInfo currentCulture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    if (currentCulture.ThreeLetterISOLanguageName != "IVL")
                    {
                        string currentRegionSymbol = (new RegionInfo(currentCulture.Name)).ISOCurrencySymbol;

                        // Only the first culture met for each currency is kept, so which one
                        // becomes the value depends on the order GetCultures returns.
                        if (!moneyMap.Keys.Contains(currentRegionSymbol))
                        {
                            moneyMap.Add(currentRegionSymbol, currentCulture);
                        }
                    }
                }
            }

            /// <summary>
            /// Returns null for an unknown code; a null code makes TryGetValue throw
            /// ArgumentNullException.
            /// </summary>
            public static CultureInfo getCultureForIsoMoney(string isoMoney)
            {                
                CultureInfo currentCulture;
                moneyMap.TryGetValue(isoMoney, out currentCulture);
                return currentCulture;
            }

            public static string getCurrencySymbol(string isoMoney)
            {
                CultureInfo currentCulture = getCultureForIsoMoney(isoMoney);
                
                if (currentCulture == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (new RegionInfo(currentCulture.Name)).CurrencySymbol;
                }
            }

            public static string getCurrentCurrencyIso()
            {
                return (new RegionInfo(CultureInfo.CurrentCulture.Name)).ISOCurrencySymbol;
            }

            public static string getCurrencyName(string isoMoney)
            {
                CultureInfo currentCulture = getCultureForIsoMoney(isoMoney);

                if (currentCulture == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (new RegionInfo(currentCulture.Name)).CurrencyEnglishName;
                }
            }

            public static Dictionary<string, CultureInfo> getAllIsoMoney()
            {
                // A copy, so callers cannot change the shared map.
                return new Dictionary<string, CultureInfo>(moneyMap);
            }
        }

        public static string numberToString(double _money, int _decimals)
        {
            // Math.Round rounds halves to even by default, so 2.5 with 0 decimals gives 2 and 3.5
            // gives 4; the text uses the current culture.
            return Math.Round(_money, _decimals).ToString();
        }

        public static string moneyToString(double _money)
        {
            return _money.ToString("C2");
        }

        public static string moneyToString(double _money, string _moneyIso)
        {
            return moneyToString(_money, _moneyIso, 2);
        }

        public static string moneyToString(double _money, string _moneyIso, int decimals)
        {
            string symbol = MoneySymbols.getCurrencySymbol(_moneyIso);
            // Cloned so that setting the symbol does not change the thread's culture. An unknown
            // ISO code gives an empty symbol, and decimals 3 builds the format "C3".
            var culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.NumberFormat.CurrencySymbol = symbol;
            return _money.ToString("C"+decimals, culture);
        }

        public static string getMonthName(int _month, string _language)
        {            
            CultureInfo lculture = CultureInfo.CreateSpecificCulture(_language);
            // The year only supplies a valid date for the month's name; a month outside 1 to 12
            // throws.
            return new DateTime(2010, _month, 1).ToString("MMMM", lculture);
        }

        public static string getDayOfWeekName(DayOfWeek _day, string _language)
        {
            CultureInfo lculture = CultureInfo.CreateSpecificCulture(_language);
            // 2 May 2010 was a Sunday and DayOfWeek counts Sunday as 0, so Sunday maps to 2 May
            // and Saturday (6) to 8 May, each with the matching weekday name.
            return (new DateTime(2010, 5, 2 + ((int)_day))).ToString("dddd", lculture);
        }
    }
}
