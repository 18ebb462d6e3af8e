using System;
using System.Linq;
using CommonClasses;
using Xunit;

namespace ExpensesManager.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void connectsToTheDefaultDatabase()
        {
            CDatabaseManipulator v_db = TestDatabase.connect();
            Assert.True(v_db.isConnected());
            Assert.Equal(new Version("1.0.0.3"), v_db.getDBVersion());
            Assert.Equal(1u, v_db.getRoot().m_id);
            v_db.close();
            Assert.False(v_db.isConnected());
        }
    }
}
