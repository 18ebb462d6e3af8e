/*
 * Fills the database with two years of random sample data on a background thread, started with
 * RunWorkerAsync. generate adds three persons and three bank accounts and wraps each product type
 * that has generator info in a CPom. It then goes month by month from the first of the month two
 * years back up to yesterday. It books one income per account at each month start and a random
 * number of transactions with purchases each day. randomProduct draws prices and quantities from
 * each product's generator limits, and CPom's monthly amount caps and orders product choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CommonClasses
{
    /// <summary>
    /// Progress is reported as a 0–100 percentage of days processed, and the run can be cancelled.
    /// </summary>
    public class DatabaseExampleGenerator : BackgroundWorker
    {
        private CDatabaseManipulator m_db;
        public DatabaseExampleGenerator(CDatabaseManipulator _db)
        {
            m_db = _db;
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            DoWork += new DoWorkEventHandler(_generate);
        }

        /// <summary>
        /// Draws a price between the product's min and max and a quantity limited by what is left
        /// of the monthly max; the out parameters come back in the order price, quantity.
        /// </summary>
        private void randomProduct(CPom _product, out decimal _price, out decimal _quantity, Random _rnd)
        {
            // A uniform value in [0, 1) is squared for price spans over 100 and cubed for spans
            // over 1000, which skews prices toward the minimum: with r = 0.5 and span 500 the
            // factor is 0.25, so price = min + 125.
            double log = _rnd.NextDouble();
            double pom = log;
            double price_span = (double)((_product.m_gi.m_price_max - _product.m_gi.m_price_min));
            if (price_span > 100)
            {
                log *= log;
                if(price_span > 1000)
                    log *= pom;
            }
            
            decimal price = (decimal)log * (_product.m_gi.m_price_max - _product.m_gi.m_price_min) + _product.m_gi.m_price_min;
            price = Math.Round(price, 2);

            // Quantity is a uniform fraction of the monthly max, capped by the max minus the
            // amount already counted and scaled to 10% when the max exceeds 5: max 20, amount 0, r
            // = 0.5 gives min(20, 10) * 0.1 = 1.
            decimal quantity = ((decimal)_rnd.NextDouble()) * _product.m_gi.m_monthly_max;
            double percentage = 1;
            if (_product.m_gi.m_monthly_max > 5)
            {
                percentage = 0.1;
            }
            quantity = Math.Min((_product.m_gi.m_monthly_max - _product.m_amount), quantity) * (decimal)percentage;
            // Integer-only products round values in (0.5, 1) up to 1 and truncate all others, so
            // 0.6 becomes 1, 1.9 becomes 1 and 0.4 becomes 0.
            if (_product.m_gi.m_only_integer)
            {
                if (quantity > 0.5m && quantity < 1) 
                    quantity = 1;
                else quantity = (int)quantity;
            }
            _price = price;
            _quantity = quantity;
        }

        /// <summary>
        /// Copying CancellationPending into Cancel lets RunWorkerCompleted see a run that was
        /// stopped early.
        /// </summary>
        private void _generate(object _obj, DoWorkEventArgs _arg)
        {
            generate(m_db);
            _arg.Cancel = CancellationPending;
        }

        private void generate(CDatabaseManipulator _db)
        {
            LinkedList<CDatabaseManipulator.CProductType> productList = _db.getProductList();
            List<CPom> pomprod = new List<CPom>();
            Random rand = new Random();
            List<CDatabaseManipulator.CPerson> ppl = new List<CDatabaseManipulator.CPerson>();
            // Each person and account keeps the id the database returns, so later incomes and
            // transactions can refer to it.
            int c = 3;
            for (int i = 0; i < c; i++)
            {
                CDatabaseManipulator.CPerson p = new CDatabaseManipulator.CPerson();
                p.m_display_name = "Person" + (i + 1).ToString();
                p.m_person_id = _db.addPerson(p);
                ppl.Add(p);
            }
            List<CDatabaseManipulator.CBankAccount> accs = new List<CDatabaseManipulator.CBankAccount>();
            for (int i = 0; i < c; i++)
            {
                CDatabaseManipulator.CBankAccount a = new CDatabaseManipulator.CBankAccount();
                a.m_bank_name = "Bank" + (i + 1).ToString();
                a.m_display_name = "Account " + (i + 1).ToString();                
                a.m_account_id = _db.addBankAccount(a);  
                accs.Add(a);
            }
            foreach (CDatabaseManipulator.CProductType i in productList)
            {
                CDatabaseManipulator.CGeneratorInfo gi = _db.getGeneratorInfo(i.m_id);
                if (gi != null)
                {
                    CPom p = new CPom();
                    p.m_gi = gi;
                    p.m_pt = i;
                    pomprod.Add(p);
                }
            }
            DateTime months_ago = DateTime.Today.AddYears(-2);
            // Moves back to the first of that month, e.g. the 17th goes back 16 days; AddMonths
            // keeps day 1, so every month loop starts on its first day.
            months_ago = months_ago.AddDays(-months_ago.Day + 1);
            DateTime months_next = DateTime.Today;
            // The count includes today, but the day loop stops before today, so progress stays
            // below 100.
            int days_count = ((months_next - months_ago).Days + 1);
            int MIN_PURCHASE_COUNT_PER_DAY = 0; int MAX_PURCHASE_COUNT_PER_DAY = 6;
            int MAX_MAX_NUM_PRODUCT = 25;
            int MAX_MIN_TR_PERSON_COUNT = 3;
            int current_day = 0;
            ReportProgress(0);
            for (DateTime date = months_ago; date <= months_next && !CancellationPending; date = date.AddMonths(1))
            {
                foreach (CPom prod in pomprod)
                {
                    prod.resetStat();
                }
                // Each account gets a new budget every month of (0.3 to 1.3) × 3000, that is 900
                // to 3900.
                double[] budget = new double[accs.Count];
                for (int bi = 0; bi < accs.Count; bi++)
                {
                    budget[bi] = (rand.NextDouble() + 0.3) * 3000;
                }
                for (DateTime day = date; day.Month == date.Month && day < DateTime.Today && !CancellationPending; day = day.AddDays(1))
                {
                    // Random.Next excludes the upper bound, so each day gets 0 to 5 transactions.
                    int tr_num = rand.Next(MIN_PURCHASE_COUNT_PER_DAY, MAX_PURCHASE_COUNT_PER_DAY);
                    ReportProgress((current_day * 100) / (days_count));
                    // Ascending order by amount left puts products nearest their monthly max
                    // first, and the array keeps that order for the day's picks.
                    pomprod.Sort(CPom.compare);
                    CPom[] available = pomprod.ToArray();
                    // Incomes are booked only on the month's first day, at 85% to 115% of the
                    // account's budget, for a random person.
                    if (day == date || day.Day == 1)
                        for (int bi = 0; bi < accs.Count; bi++)
                        {
                            double income = (1.15 - rand.NextDouble()*0.3) * budget[bi];
                            CDatabaseManipulator.CIncome i = new CDatabaseManipulator.CIncome();
                            i.m_account_id = accs[bi].m_account_id;
                            i.m_date = day;
                            i.m_person_id = ppl[rand.Next(0, ppl.Count)].m_person_id;
                            i.m_value = income;
                            i.m_description = "Income";
                            _db.addIncome(i);
                            budget[bi] = 0;
                        }
                    
                    for(int j =0; j < tr_num; j++)
                    {
                        double target = rand.NextDouble();
                        // A value of 0 means no account or person and passes id 0; 1 to Count
                        // picks the entry at that index minus one.
                        int target_acc = rand.Next(0, accs.Count + 1);
                        int target_pers = rand.Next(0, ppl.Count + 1);
                        int person_count = (int)(target*(MAX_MAX_NUM_PRODUCT - 1) + 1);
                        uint t_id = 0;
                        for (int i = 0; i < person_count; i++)
                        {
                            // Up to three picks per item, and the squared random index favours the
                            // start of the sorted array.
                            for (int tr = 0; tr < MAX_MIN_TR_PERSON_COUNT; tr++)
                            {
                                double p_target = rand.NextDouble();
                                p_target *= p_target;
                                int item_target = (int)(p_target * pomprod.Count);
                                CPom p = available[item_target];
                                if (p.m_amount < p.m_gi.m_monthly_max)
                                {
                                    decimal price = 0.0m;
                                    decimal quantity = 0.0m;
                                    randomProduct(p, out quantity, out price, rand);
                                    if (price > 0)
                                    {
                                        // The transaction is created on the first purchase, so one
                                        // with no purchases is never written; later purchases
                                        // reuse t_id.
                                        if (t_id == 0)
                                        {
                                            t_id = _db.addTransaction(day, "", (target_acc > 0 ? accs[target_acc - 1].m_account_id : 0), (uint)(target_pers > 0 ? ppl[target_pers-1].m_person_id : 0), false, false, false);
                                        }
                                        if (target_acc > 0)
                                        {
                                            budget[target_acc - 1] += (double)(quantity * price);
                                        }
                                        _db.addPurchase(t_id, p.m_pt.m_id, (float)quantity, (float)price, "", false);
                                        p.m_amount += price;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    current_day++;
                }
            }
        }

        /// <summary>
        /// Pairs a product type with its generator info and the amount counted for it in the
        /// current month, which resetStat clears at each month start.
        /// </summary>
        internal class CPom
        {
            public CDatabaseManipulator.CProductType m_pt;
            public decimal m_amount = 0.0M;
            public CDatabaseManipulator.CGeneratorInfo m_gi;
            public void resetStat()
            {
                m_amount = 0.0M;
            }

            public decimal amountLeft()
            {
                // Never negative, so all products past their monthly max sort as 0.
                return Math.Max(0.0m, m_gi.m_monthly_max - m_amount);
            }
            public static int compare(CPom _p1, CPom _p2)
            {
                decimal d = _p1.amountLeft() - _p2.amountLeft();
                return Math.Sign(d);
            }
        }
    }
}
