/*
 * Defines the XML messages exchanged between the mobile part and the server, and a generic helper
 * that reads and writes them with XmlSerializer. Each root class names its element through XmlRoot
 * and maps its public fields to elements. Several carry a Version string that defaults to
 * SCHEMAT_VERSION when built in code and takes the stored value when read from XML that has one.
 * CSerializer loads from a file or a stream and saves to either. The stream load rewinds first,
 * which suits the MemoryStreams delivered by the file-transfer receiver.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MobileExchangeSchemat
{
    class MobileExchangeSchematVersionInfo
    {
        /// <summary>
        /// Default value of every m_version field in this file.
        /// </summary>
        public const string SCHEMAT_VERSION = "1.0.0.0";
    }
    
    /// <summary>
    /// XmlSerializer maps the public fields and uses XmlRoot for the element name; the Serializable
    /// attribute plays no part in that.
    /// </summary>
    [XmlRootAttribute("Authorize_info", IsNullable = false)]
    [Serializable]
    public class CAuthorize
    {
        public string m_username;
        public string m_password;
        public uint   m_id;
        public Guid m_guid;
    }

    [XmlRootAttribute("Operation_response", IsNullable = false)]
    [Serializable]
    public class COperationResponse
    {
        public bool m_success;
        public string m_error_info;
    }

    [XmlRootAttribute("BankAccount", IsNullable = false)]
    [Serializable]
    public class CBankAccount
    {
        public uint BankID;
        public string DisplayName;
    }

    [XmlRootAttribute("Person", IsNullable = false)]
    [Serializable]
    public class CPerson
    {
        public uint PersonID;
        public string DisplayName;
    }

    /// <summary>
    /// T needs a public parameterless constructor for XmlSerializer, and a new serializer is built
    /// on every call.
    /// </summary>
    public class CSerializer<T> where T : class
    {
        public static T load(string _path)
        {
            T retval = null;

            using (FileStream stream = new FileStream(_path, FileMode.Open, FileAccess.Read))
            {
                retval = CSerializer<T>.load(stream);
            }

            return retval;
        }

        /// <summary>
        /// Requires a seekable stream because of the rewind to position 0. XML that does not match
        /// T makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static T load(Stream _s)
        {
            _s.Seek(0, SeekOrigin.Begin); // just in case, if stream was already read
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            T retval = serializer.Deserialize(_s) as T;

            return retval;
        }

        /// <summary>
        /// Overwrites any existing file, because the writer is opened with append set to false.
        /// </summary>
        public static void save(T _obj, string _path)
        {
            using (System.IO.TextWriter writer = new StreamWriter(_path, false))
            {
                System.Xml.Serialization.XmlSerializer s = new XmlSerializer(typeof(T));
                s.Serialize(writer, _obj);
            }
        }

        /// <summary>
        /// Writes at the stream's current position and leaves the stream open and positioned after
        /// the XML, so a caller that reads it back must rewind.
        /// </summary>
        public static void save(T _obj, Stream _s)
        {
            System.Xml.Serialization.XmlSerializer s = new XmlSerializer(typeof(T));
            s.Serialize(_s, _obj);
        }
    }


    [Serializable]
    public class CCategory : IComparable
    {
        [XmlElement(ElementName="Name")]
        public string       m_category_name;

        [XmlElement(ElementName="Description")]
        public string       m_category_description;

        [XmlElement(ElementName="ID")]
        public uint         m_id;

        [XmlElement(ElementName="ParentID")]
        public uint         m_parent;

        /// <summary>
        /// Stored in the XML as base64 text.
        /// </summary>
        [XmlElement(ElementName="Picture")]
        public byte[]       m_picture;

        public override string ToString()
        {
            return m_category_name;
        }

        /// <summary>
        /// Orders by name with string.CompareTo. obj must be a non-null CCategory and this
        /// category's name must not be null, otherwise a NullReferenceException is thrown.
        /// </summary>
        public int CompareTo(object obj)
        {
             return m_category_name.CompareTo((obj as CCategory).m_category_name);
        }
    }

    /// <summary>
    /// Shares the root name Export_Categories with CExportCategories, which adds Version. When
    /// nested in CExpensesInitialData, the element name comes from that field, not from this
    /// attribute.
    /// </summary>
    [XmlRootAttribute("Export_Categories", IsNullable = false)]
    [Serializable]
    public class CExportCategoriesInner
    {
        [XmlArrayAttribute(ElementName="Categories")]
        [XmlArrayItem(ElementName="Category")]
        public List<CCategory> m_categories = new List<CCategory>();
    }

    [XmlRootAttribute("Export_Categories", IsNullable = false)]
    [Serializable]
    public class CExportCategories : CExportCategoriesInner
    {
        [XmlElement(ElementName="Version")]
        public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;
    }
    

    /// <summary>
    /// Base for the account and person lists; every deriving root inherits both arrays in its XML.
    /// </summary>
    [Serializable]
    public class CAccountsAndPersons
    {
        [XmlArrayAttribute(ElementName = "BankAccounts")]
        [XmlArrayItem(ElementName = "BankAccount")]
        public List<CBankAccount>   m_accounts      = new List<CBankAccount>();

        [XmlArrayAttribute(ElementName = "PersonList")]
        [XmlArrayItem(ElementName = "Person")]
        public List<CPerson>        m_persons       = new List<CPerson>();
    }

    [XmlRootAttribute("InitialData", IsNullable = false)]
    [Serializable]
    public class CExpensesInitialData : CAccountsAndPersons
    {
        [XmlElement(ElementName = "ExportCategories")]
        public CExportCategoriesInner ExportCategories = new CExportCategoriesInner();

        [XmlElement(ElementName="Version")]
        public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;
    }
    
    // 
    // Getting data from server to mobile part 
    // 
    
    [Serializable]
    public class CTransactionBase
    {
        [XmlElement(ElementName="TransactionTime")]
        public DateTime     m_time;

        [XmlElement(ElementName="TransactionDescription")]
        public string       m_description;

        [XmlElement(ElementName="BankID")]
        public uint         m_bank_id;

        [XmlElement(ElementName="PersonID")]
        public uint         m_person_id;
    }

    [XmlRootAttribute("Transaction", IsNullable = false)]
    [Serializable]
    public class CTransaction : CTransactionBase
    {
        /// <summary>
        /// Sums amount times price over all buys. For buys of 2 × 1.5 and 1 × 4 it returns 7, and
        /// an empty list gives 0. The arithmetic is in float, so totals can carry rounding error.
        /// </summary>
        public float calcCost()
        {
            float totalcost = 0.0f;

            foreach (CBuy buy in m_buys)
            {
                totalcost += (buy.m_amount * buy.m_price);
            }

            return totalcost;
        }

        [Serializable]
        public class CBuy
        {
            [XmlElement(ElementName = "ID")]
            public uint m_id;

            [XmlElement(ElementName = "Amount")]
            public float m_amount;

            [XmlElement(ElementName = "Price")]
            public float m_price;

            [XmlElement(ElementName = "Description")]
            public string m_description;
        }

        [XmlArrayAttribute(ElementName="Buys")]
        [XmlArrayItem(ElementName="Buy")]
        public List<CBuy> m_buys = new List<CBuy>();
    }

    /// <summary>
    /// The root name Incomes applies only when one income is serialized alone. Inside
    /// CExportOperations each item is named Income by the XmlArrayItem.
    /// </summary>
    [XmlRootAttribute("Incomes", IsNullable = false)]
    [Serializable]
    public class CIncome : CTransactionBase
    {
        [XmlElement(ElementName = "Transparent")]
        public bool IsTransparent = false;

        [XmlElement(ElementName="Value")]
        public float value;
    }

    [XmlRootAttribute("ExportOperations", IsNullable = false)]
    [Serializable]
    public class CExportOperations : CAccountsAndPersons
    {
        [XmlElement(ElementName="Version")]
        public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;

        [XmlArrayAttribute(ElementName = "AddedCategories")]
        [XmlArrayItem(ElementName = "Category")]
        public List<CCategory> m_added_categories = new List<CCategory>();

        [XmlArrayAttribute(ElementName = "DefaultCategories")]
        [XmlArrayItem(ElementName = "Category")]
        public List<CCategory> m_def_categories = new List<CCategory>();
        
        [XmlArrayAttribute(ElementName = "AddedTransactions")]
        [XmlArrayItem(ElementName = "Transaction")]
        public List<CTransaction> m_added_transactions = new List<CTransaction>();

        [XmlArrayAttribute(ElementName = "Incomes")]
        [XmlArrayItem(ElementName = "Income")]
        public List<CIncome> m_incomes = new List<CIncome>();
    }

    ///<summary>
    /// Mobile persistent state
    /// Contains all not saved transactions 
    /// </summary>
    [XmlRootAttribute("SaveState", IsNullable = false)]
    [Serializable]
    public class CMobileSaveState : CExportOperations
    {
        /// <summary>
        /// Plain ids; nothing in this class checks them against m_persons or m_accounts.
        /// </summary>
        [XmlElement(ElementName="SelectedPerson")]
        public uint SelectedPerson;

        [XmlElement(ElementName = "SelectedAccount")]
        public uint SelectedAccount;
    }

} // end namespace
