/*
 * Copies a stored transaction, with its purchase lines, to a new execution time. Also splits a
 * backslash-separated path into parts that can be read back by index, as a leading run or as a
 * trailing run.
 */
using System;
using System.Collections.Generic;

namespace CommonClasses
{
	internal class TransactionReplicator
	{
		readonly CDatabaseManipulator m_dbman;

		public TransactionReplicator(CDatabaseManipulator _dbman)
		{
			m_dbman = _dbman;
		}

		/// <summary>
		/// Reads the source purchases first, then adds a transaction with the source comment,
		/// account and person and all three flags false. It then adds each purchase again under the
		/// new id, passing true only with the last one. With no purchases, only the bare
		/// transaction is added.
		/// </summary>
		public uint replicateTransaction(CDatabaseManipulator.CTransactionInfo _trans, DateTime _executionTime)
		{
			List<CDatabaseManipulator.CArticlesForTransaction> purchases = m_dbman.getArticlesFromTransaction(_trans.m_id);
			uint new_tr = m_dbman.addTransaction(_executionTime,
				_trans.m_comment, _trans.m_bank_account_id, _trans.m_person_id, false, false, false);

			for (int i = 0; i < purchases.Count; ++i )
			{
				CDatabaseManipulator.CArticlesForTransaction p = purchases[i];
				bool last_ = (i == purchases.Count - 1);
				m_dbman.addPurchase(new_tr,
					p.m_pt.m_id, p.m_price, p.m_amount, p.m_comment, last_);
			}

			return new_tr;
		}
	}

	public class CSplitLink : IEnumerable<string>
	{
		protected string m_link;
		public string value
		{
			get { return m_link; }
			set
			{
				// Setting value splits it again, so count and the items always follow the latest
				// string.
				m_link = value;
				split(value);
			}
		}

		public int count
		{
			get { return m_splitted_link.Count; }
		}

		protected LinkedList<string> m_splitted_link = new LinkedList<string>();
		public CSplitLink(string _link)
		{
			value = _link;
		}

		/// <summary>
		/// An index at or past count returns an empty string. Otherwise it walks forward from the
		/// first node.
		/// </summary>
		public string getItem(int _ix)
		{
			if (_ix >= m_splitted_link.Count)
				return "";

			LinkedListNode<String> node = m_splitted_link.First;
			while (_ix != 0)
			{
				node = node.Next;
				_ix--;
			}

			return node.Value;
		}

		/// <summary>
		/// Joins the first _cnt parts, each followed by a backslash. For example, a\b\c with 2
		/// gives a\b\.
		/// </summary>
		public string getSubLink(int _cnt)
		{
			string rest = "";
			if (_cnt == 0 || count == 0)
				return rest;

			foreach (string s in m_splitted_link)
			{
				if (_cnt == 0)
					break;

				rest += s + @"\";
				_cnt--;
			}

			return rest;
		}
		/// <summary>
		/// Joins the last _rest parts in order, each followed by a backslash. For example, a\b\c
		/// with 2 gives b\c\, and a _rest larger than count returns every part.
		/// </summary>
		public string getRestLink(int _rest)
		{
			LinkedListNode<String> node = m_splitted_link.Last;
			string str = "";
			while (_rest > 0 && node != null)
			{
				str = node.Value + @"\" + str;
				node = node.Previous;
				_rest--;
			}

			return str;
		}
		void split(string _link)
		{
			string[] array_str = _link.Split(new char[] { '\\' });

			m_splitted_link.Clear();

			// Empty segments are dropped, so \a\\b\ gives the two parts a and b.
			if (_link.Length == 0)
				return;

			foreach (string s in array_str)
				if (s.Length != 0) m_splitted_link.AddLast(s);
		}


		public IEnumerator<string> GetEnumerator()
		{
			return (IEnumerator<string>)m_splitted_link.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
