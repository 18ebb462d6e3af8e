using System;
using System.Data.OleDb;

namespace CommonClasses
{
    [DBConverter("1.0.0.0", "1.0.0.1")]
    public class CConverter_1_0_0_0_to_1_0_0_1 : CDatabaseVersionConverter.CConverterDBBase
    {
        public CConverter_1_0_0_0_to_1_0_0_1()
            : base(new Version("1.0.0.0"), new Version("1.0.0.1"))
        {
        }

        protected override void _convert(CDatabaseManipulator _db)
        {
            ExecuteCommand(_db, "CREATE TABLE ProductOrder (group_id INTEGER CONSTRAINT ProductOrder_ConstraintPK PRIMARY KEY, [order] INTEGER)");
            ExecuteCommand(_db, "ALTER TABLE ProductOrder ADD CONSTRAINT ProductOrder_Constraint1 FOREIGN KEY ([group_id]) REFERENCES Groups(group_id) ON UPDATE CASCADE ON DELETE CASCADE");

            CDatabaseManipulator.CProductTreeNode rootNode = _db.getProductsTree();
            updateChildOrder(_db, rootNode);
        }

        /// <summary>
        /// Walks the tree depth first. Siblings are numbered from 1 in their listed order and
        /// numbering restarts under each parent, so root children A and B get 1 and 2 and A's first
        /// child gets 1 again; the root itself gets no row.
        /// </summary>
        protected void updateChildOrder(CDatabaseManipulator db, CDatabaseManipulator.CProductTreeNode parentNode)
        {
            uint lIndex = 1;

            foreach (CDatabaseManipulator.CProductTreeNode lChild in parentNode.m_child)
            {
                ExecuteCommand(db, "INSERT INTO ProductOrder VALUES (" + lChild.m_current.m_id + ", " + lIndex + ")");
                lIndex++;
                updateChildOrder(db, lChild);
            }
        }

        protected override void _reverse(CDatabaseManipulator _db)
        {
            // The foreign key is dropped before its table.
            ExecuteCommand(_db, "ALTER TABLE ProductOrder DROP CONSTRAINT ProductOrder_Constraint1");
            ExecuteCommand(_db, "DROP TABLE ProductOrder");
        }
    }
}
