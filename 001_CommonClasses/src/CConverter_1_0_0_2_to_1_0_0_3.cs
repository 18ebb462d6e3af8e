using System;
using System.Data.OleDb;

namespace CommonClasses
{
	[DBConverter("1.0.0.2", "1.0.0.3")]
	public class CConverter_1_0_0_2_to_1_0_0_3: CDatabaseVersionConverter.CConverterDBBase
	{
		public CConverter_1_0_0_2_to_1_0_0_3()
			: base(new Version("1.0.0.2"), new Version("1.0.0.3"))
		{
		}
		protected override void _convert(CDatabaseManipulator _db)
		{
		}
		protected override void _reverse(CDatabaseManipulator _db)
		{
			// The forward step changes no schema. Downgrading deletes pending and scheduled
			// transactions, which the older version cannot represent.
			ExecuteCommand(_db, "DELETE FROM Transactions WHERE Pending=true OR Scheduled=true");
		}
	}
}
