/*
 * Works out, for each product type, the amount and price that appear most often in articles from
 * the last month's transactions. calculate creates a DefaultValues entry for every product in the
 * flattened product tree. It then groups article amounts and prices by product type id, and
 * reduces each list to its most frequent value through calculateDefaultValues. getDefaultValue
 * reads those results; before calculate has run, or for an unknown id, it returns a new
 * DefaultValues with Found false and zero values. When the database is not connected, calculate
 * does nothing and IsCalculated stays false.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Collections.Generic;

namespace CommonClasses
{
    public class MostFrequentProductValuesCalculator
    {
        /// <summary>
        /// The window is counted back from today: with 1 and today 15 March, transactions from 15
        /// February to today are read.
        /// </summary>
        private const int NUMBER_CONSIDERED_MONTHS = 1;

        private bool m_isCalculated = false;

        public bool IsCalculated
        {
            get { return m_isCalculated; }
        }

        public void calculate(CDatabaseManipulator db)
        {
            if (db.isConnected())
            {
                // Reassigning the dictionary throws away earlier results, so each call recomputes
                // from scratch.
                defaultValues = db.getProductsTree().makeFlat().ToDictionary(el => el.m_id, el => new DefaultValues());
                List<CDatabaseManipulator.CTransaction> transactions = db.getTransactionsFromTime(DateTime.Today.AddMonths(-NUMBER_CONSIDERED_MONTHS), DateTime.Today);

                Dictionary<uint, ListValues> temporaryValuesList = new Dictionary<uint, ListValues>();
                
                foreach (CDatabaseManipulator.CTransaction trans in transactions)
                {
                    foreach (CDatabaseManipulator.CArticlesForTransaction art in db.getArticlesFromTransaction(trans.m_id))
                    {
                        uint productTypeId = art.m_pt.m_id;

                        if (!temporaryValuesList.ContainsKey(art.m_pt.m_id))
                        {
                            temporaryValuesList.Add(productTypeId, new ListValues());
                        }

                        temporaryValuesList[productTypeId].amount.Add((double)art.m_amount);
                        temporaryValuesList[productTypeId].price.Add((double)art.m_price);
                    }
                }

                foreach(KeyValuePair<uint, ListValues> kvp in temporaryValuesList)
                {
                    // Every product type met in an article must be in the flattened tree,
                    // otherwise this indexer throws KeyNotFoundException.
                    DefaultValues df = defaultValues[kvp.Key];

                    df.Amout = calculateDefaultValues(kvp.Value.amount);
                    df.Price = calculateDefaultValues(kvp.Value.price);
                    df.Found = true;
                }

                m_isCalculated = true;

            }
        }

        public DefaultValues getDefaultValue(uint productId)
        {
            DefaultValues defaults;
            defaultValues.TryGetValue( productId, out defaults );

            return defaults ?? new DefaultValues();
        }

        /// <summary>
        /// Returns the mode of lst, and a tie goes to the value whose last occurrence comes latest.
        /// For [2, 3, 2, 3] both values count 2, and 3 wins because its last index is 3 against 2.
        /// An empty list returns 0. Values are compared exactly, so 1.0 and 1.0000001 are counted
        /// apart.
        /// </summary>
        protected double calculateDefaultValues(List<double> lst)
        {
            Dictionary<double, Occurrences> dict = new Dictionary<double, Occurrences>();
            for (int i = 0; i < lst.Count; i++)
            {
                double value = lst[i];
                if (!dict.ContainsKey(value))
                {
                    dict.Add(value, new Occurrences());
                }

                Occurrences occ = dict[value];

                occ.count++;
                // Overwritten on each occurrence, so it ends at the value's final position, which
                // is what breaks ties below.
                occ.lastIndex = i;
            }

            int maxCount = 0;
            int lastIndex = -1;
            double result = 0;

            foreach (KeyValuePair<double, Occurrences> kvp in dict)
            {
                if (kvp.Value.count >= maxCount)
                {
                    bool replace = true;
                    // Last indexes of different values never match, so a tie always has a single
                    // winner whatever order the dictionary yields.
                    if (kvp.Value.count == maxCount)
                        replace = kvp.Value.lastIndex > lastIndex;

                    if (replace)
                    {
                        result = kvp.Key;
                        maxCount = kvp.Value.count;
                        lastIndex = kvp.Value.lastIndex;
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Found is true only for types with articles in the window, telling callers whether Amout
        /// and Price come from data or are the zero defaults.
        /// </summary>
        public class DefaultValues
        {
            public bool found = false;
            public double amout = 0;
            public double price = 0;

            public bool Found
            {
                get{return found;}
                set{found = value;}
            }

            public double Amout
            {
                get{return amout;}
                set{amout = value;}
            }

            public double Price
            {
                get{return price;}
                set{price = value;}
            }
        }

        private Dictionary<uint, DefaultValues> defaultValues = new Dictionary<uint, DefaultValues>();

        protected class ListValues
        {
            public List<double> amount = new List<double>();
            public List<double> price = new List<double>();
        }

        private class Occurrences {
            public int count = 0;
            public int lastIndex = 0;
        }
        
    }
}
