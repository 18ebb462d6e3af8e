using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace CommonClasses
{
	// this class generate html document with selected schemat
	public class CGenerateReportHtml
	{
		/// <summary>
		/// x runs from 0 to 1; _param is passed back unchanged to the caller.
		/// </summary>
		public delegate void FProgress(double x, object _param);
		public event FProgress EventProgress;

		public CDatabaseManipulator Database
		{
			get { return m_db; }
			set { m_db = value; }
		}

		public string LastReport
		{
			get
			{
				return m_last_report;
			}
		}

		public string TemplateDir
		{
			get
			{
				// An empty setting falls back to a Templates folder beside the executable.
				if (m_template.Length == 0)
					return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Templates");
				
				return m_template;
			}
			set
			{
				m_template = value;
				initTemplate();
			}
		}

		private const string m_template_filename = "template.html";
		private const string m_template_filename1 = "template1.html";

		private string m_template = "";

		/// <summary>
		/// Filled by initTemplate from the text between consecutive section marks. A missing mark
		/// stops the scan, so later entries keep their previous contents.
		/// </summary>
		private readonly string[] m_sections = { "", "", "", "", "", "" };
		static private readonly String[] m_sections_marks = { 
			"<!_SECTION_1>",
			"<!_SECTION_2>",
			"<!_SECTION_3>",
			"<!_SECTION_4>",
			"<!_SECTION_5>",
			"<!_END_SECTION>"
		};

		// this function returns path to header file
		// path is in this format "c:/program files/...."(with '/', not '\')
		private string getHeaderFilename(int _nr)
		{
			string ret = TemplateDir;

			// Header images are named per scheme and index, for example header1_3.png for scheme
			// 1, picture 3.
			ret = Path.Combine(ret, "header" + m_schemat_nr + "_" + _nr + ".png");

			// replace all '\' to '/' chars
			ret = ret.Replace(@"\", @"/");

			return ret;
		}
		string modifySection0(string _section0)
		{
			string ret = _section0.Replace("@PARAM_PATH_HEADER1", getHeaderFilename(1));
			ret = ret.Replace(@"@PARAM_PATH_HEADER2", getHeaderFilename(2));
			ret = ret.Replace(@"@PARAM_PATH_HEADER3", getHeaderFilename(3));
			ret = ret.Replace(@"@PARAM_PATH_HEADER4", getHeaderFilename(4));
			ret = ret.Replace(@"@PARAM_PATH_HEADER0", getHeaderFilename(0));

			return ret;
		}

		private CDatabaseManipulator m_db;
		private int m_schemat_nr;
		private string m_last_report;
		private readonly string m_moneyIso;

		public CGenerateReportHtml(string moneyIso)
		{
			m_moneyIso = moneyIso;
			m_schemat_nr = 0;
			initTemplate();
		}

		static string getLocalizedText(string _id)
		{
			TextLocalization loc = new TextLocalization("CommonClasses.CommonClassesRes");
			return loc.getText(_id);
		}

		// function translate names in template, names has form ##Desc##
		// this function can't detect nested translations ##Dddd#Dd##dd##
		string localizeSection(string _str)
		{
			StringBuilder str = new StringBuilder();
			int pos = _str.IndexOf(m_text_marker);
			int start = 0;
			TextLocalization loc = new TextLocalization("CommonClasses.CommonClassesRes");
			if (pos < 0)
				pos = _str.Length;

			while (pos >= 0)
			{
				string sub = _str.Substring(start, pos - start);
				str.Append(sub);

				pos += m_text_marker.Length;

				if (pos < _str.Length)
				{
					int word_end = _str.IndexOf(m_text_marker, pos);
					if (word_end >= 0)
					{
						string translate_word = _str.Substring(pos, word_end - pos);
						str.Append(loc.getText(translate_word));
						pos = word_end + m_text_marker.Length;
					}
				}

				start = pos;
				// The loop ends once pos has stepped past the end of the string after the last
				// marker.
				if (pos < 0 || pos > _str.Length)
					break;

				pos = _str.IndexOf(m_text_marker, pos);
				if (pos < 0)
					pos = _str.Length;
			}
			return str.ToString();
		}

		void localizeSections()
		{
			for (int i = 0; i != m_sections.Length; i++)
				m_sections[i] = localizeSection(m_sections[i]);
		}
		private const string m_text_marker = "##";
		void initTemplate()
		{
			// Scheme 0 reads template.html and every other scheme reads template1.html. The
			// sections are re-read on every report, since the two layouts differ.
			string filename = Path.Combine(TemplateDir, m_schemat_nr == 0 ? m_template_filename : m_template_filename1);
			try
			{
				StreamReader sr = new StreamReader(filename);
				string all_data = sr.ReadToEnd();
				sr.Close();

				int from = 0;

				// find sections of template
				// m_sections ma has 6 parts

				// - first section is between title and links to pictures in html table (function generateHtml)

				// - next section is between table (single transaction) beginning and money
				// - next section is between row money and rows of details

				// - next between one detail
				// - next between one detail and next detail
				// - next between rows of details and end of table of one transaction

				for (int i = 0; i != m_sections_marks.Length; ++i)
				{
					int to = all_data.IndexOf(m_sections_marks[i], from);
					if (to < 0)
						break;
					m_sections[i] = "";
					if (from < to)
						m_sections[i] = all_data.Substring(from, to - from);

					from = to + m_sections_marks[i].Length;
				}
			}
				
			catch (System.IO.IOException ex)
			{
			}

			// localisation of sections
			localizeSections();
		}

		void _reportProgress(double _val, object _param)
		{
			if (EventProgress != null)
				EventProgress(_val, _param);
		}

		private string convertMoneyToString(double money, int digits)
		{
			return UIConverters.moneyToString(money, m_moneyIso, digits);
		}

		/// <summary>
		/// Writes one block per transaction followed by its purchases. The label row (section 3) is
		/// written only before the first purchase, so a transaction with no purchases gets no label
		/// row.
		/// </summary>
		string generateHtml_schemat0(DateTime _start, DateTime _end, object _param)
		{
			m_schemat_nr = 0;
			initTemplate();
			// replace pictures paths
			string section0 = modifySection0(m_sections[0]);

			// first try to read all transactions from time range
			List<CDatabaseManipulator.CTransaction> transactions_list = m_db.getTransactionsFromTime(_start, _end);
			string str;
			StringBuilder section3_str = new StringBuilder();
			double cost = 0;


			CRepProgress progress_pos = new CRepProgress(transactions_list.Count, _param);
			progress_pos.EventProgress += EventProgress;
			progress_pos.report(0);
			int cur_trans = 0;
			// for each transaction proccess
			foreach (CDatabaseManipulator.CTransaction transaction in transactions_list)
			{
				// section2 is HTML document with transaction description
				// please see template.html and template.htm to understand variable
				section3_str.Append(m_sections[1]);

				str = m_sections[2];

				str = str.Replace("@PARAM_DATE", transaction.m_time.ToShortDateString());
				str = str.Replace("@PARAM_DESC", transaction.m_comment);
				str = str.Replace("@PARAM_SUM", convertMoneyToString(transaction.m_sum, 2));

				section3_str.Append(str);

				// ok, at this point there is description of one section
				// now for this transaction we have to write all articles

				bool _first_entry = false;

				// for this transaction show it's articles with modified section3
				foreach (CDatabaseManipulator.CArticlesForTransaction art in m_db.getArticlesFromTransaction(transaction.m_id))
				{
					if (!_first_entry)
					{
						// first entry, show section with labels
						section3_str.Append(m_sections[3]);
						_first_entry = true;
					}

					// section4 is html table row with labels
					str = m_sections[4];

					String name;
					// Product names are cut to 20 characters plus "..", and comments to 7.
					if (art.m_pt.m_name.Length > 20)
						name = art.m_pt.m_name.Substring(0, Math.Min(20, art.m_pt.m_name.Length)) + "..";
					else
						name = art.m_pt.m_name;

					str = str.Replace("@PARAM_ART_ARTICLE", name);

					str = str.Replace("@PARAM_ART_AMOUNT", (Math.Round(art.m_amount, 2)).ToString());
					str = str.Replace("@PARAM_ART_PRICE", convertMoneyToString(art.m_price, 2));

					if (art.m_comment.Length > 7)
						str = str.Replace("@PARAM_ART_DESC", art.m_comment.Substring(0, 7) + "..");
					else
						str = str.Replace("@PARAM_ART_DESC", art.m_comment);

					str = str.Replace("@PARAM_ART_COST", convertMoneyToString(art.m_amount * art.m_price, 2));

					// The total is summed from purchase amounts times prices, not from the stored
					// transaction sums.
					cost += art.m_amount * art.m_price;
					section3_str.Append(str);
				}
				cur_trans++;
				progress_pos.report(cur_trans);
			}


			section0 = section0.Replace("@PARAM_REPORT_TITLE", String.Format(getLocalizedText("Report_TransFromTime"), _start.ToShortDateString(), _end.ToShortDateString()));
			section0 = section0.Replace("@PARAM_REPORT_COST", convertMoneyToString(cost, 2));

			section0 += section3_str.ToString();
			section0 += m_sections[5];
			_reportProgress(1, _param);
			return section0;
		}

		static string clipStringTo(string _str, int _nr)
		{
			string _new_str = _str;
			if (_str.Length > _nr)
			{
				_new_str = _new_str.Remove(_nr);
				_new_str += "..";
			}

			return _new_str;
		}

		// schemat 1
		// this function generate raport from time range, with all purchases 
		// from this time and articles from this time range
		// so, there will be product name, number of products, avg price, 
		// number of transactions and total sum
		// schemat1 is diffrent from schemat 0, because are not generate by
		// the same algorithm
		string generateHtml_schemat1(DateTime _start, DateTime _end, object _param)
		{
			m_schemat_nr = 1;
			initTemplate();
			// replace pictures paths
			string section0 = modifySection0(m_sections[0]);

			// first stage: make statistics (dictionary)
			Dictionary<uint, SInfo> dict = new Dictionary<uint, SInfo>();

			// first try to read all transactions from time range
			List<CDatabaseManipulator.CTransaction> transactions_list = m_db.getTransactionsFromTime(_start, _end);
			StringBuilder section3_str = new StringBuilder();
			double cost = 0;

			// The extra 10% leaves room in the progress scale for the output phase, so the loop
			// alone tops out near 91% before the final report of 1.
			CRepProgress progress_pos = new CRepProgress(transactions_list.Count + (int)(transactions_list.Count * 0.1), _param);
			progress_pos.EventProgress += EventProgress;

			int cur_trans = 0;
			// for each transaction get list of articles
			foreach (CDatabaseManipulator.CTransaction transaction in transactions_list)
			{
				List<CDatabaseManipulator.CArticlesForTransaction> articles_list =
					m_db.getArticlesFromTransaction(transaction.m_id);

				// convert transaction to SInfo and try to find it in dictionary
				Dictionary<uint, bool> dict1 = new Dictionary<uint, bool>();

				foreach (CDatabaseManipulator.CArticlesForTransaction article in articles_list)
				{
					SInfo si;
					if (!dict.TryGetValue(article.m_pt.m_id, out si))
					{
						si = new SInfo();
						dict.Add(article.m_pt.m_id, si);
					}

					si.m_amount += article.m_amount;
					// The name is overwritten on every line, so the last name seen for an id wins.
					si.m_name = article.m_pt.m_name;
					double new_cost = article.m_price * article.m_amount;
					si.m_sum += new_cost;
					cost += new_cost;

					bool counted;
					if (!dict1.TryGetValue(article.m_pt.m_id, out counted))
					{
						si.m_number_transactions++;
						dict1.Add(article.m_pt.m_id, true);
					}
				}
				cur_trans++;
				progress_pos.report(cur_trans);
			}

			section0 += m_sections[1];

			List<SInfo> sorted_list = dict.Values.ToList();
			sorted_list.Sort(SInfo.compareByName);
			foreach (SInfo si in sorted_list)
			{
				string str = m_sections[2];

				str = str.Replace("@PARAM_ARTICLE_NAME", clipStringTo(si.m_name, 15));
				str = str.Replace("@PARAM_ARTICLE_AMOUNT", Math.Round(si.m_amount, 2).ToString());
				
				// A zero total amount gives an average of 0 instead of dividing by zero.
				double avg_price = si.m_amount > 0 ? si.m_sum / si.m_amount : 0;

				str = str.Replace("@PARAM_ARTICLE_AVG_PRICE", convertMoneyToString(avg_price, 2));
				str = str.Replace("@PARAM_ARTICLE_TRANSACTIONS", si.m_number_transactions.ToString());
				str = str.Replace("@PARAM_ARTICLE_COST", convertMoneyToString(si.m_sum, 2));

				section3_str.Append(str);
			}

			section0 = section0.Replace("@PARAM_REPORT_TITLE", String.Format(getLocalizedText("Report_ProdFromTime"), _start.ToShortDateString(), _end.ToShortDateString()));
			section0 = section0.Replace("@PARAM_REPORT_COST", convertMoneyToString(cost, 2));

			section0 += section3_str.ToString();

			_reportProgress(1, _param);
			return section0;
		}

		public string generateHtml(DateTime _start, DateTime _end, int _schemat_nr, object _param)
		{
			m_schemat_nr = _schemat_nr;
			m_last_report =
				m_schemat_nr == 0 ? generateHtml_schemat0(_start, _end, _param) : generateHtml_schemat1(_start, _end, _param);

			return m_last_report;
		}

		class CRepProgress
		{
			public event CGenerateReportHtml.FProgress EventProgress;

			private readonly int	m_elements;
			private readonly object m_param;
			public CRepProgress(int _elements, object _param)
			{
				m_param = _param;
				m_elements = _elements;
			}

			private int m_last_reported_progress = -1;
			/// <summary>
			/// Fires only when the whole-percent value changes, which limits how often the UI
			/// updates. With zero elements, any positive element reports 1.
			/// </summary>
			public void report(int _element)
			{
				double res = 0;
				if (m_elements != 0)
					res = (double)_element / (double)m_elements;
				else
					if (_element > 0)
						res = 1;

				int ires = (int)(res * 100);

				if (m_last_reported_progress != ires)
				{
					m_last_reported_progress = ires;
					if (EventProgress != null)
						EventProgress(res, m_param);
				}
			}
		};
		internal class SInfo
		{
			internal double m_amount;
			internal double m_sum;
			internal long	m_number_transactions;

			internal static int compareByName(SInfo _i1, SInfo _i2)
			{
				return _i1.m_name.CompareTo(_i2.m_name);
			}

			internal string m_name = String.Empty;
		};
	}
}
