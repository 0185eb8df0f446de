/*
 * Loads one record from T_OtherLocation by its ID into private fields exposed through get/set
 * properties, and lists the other locations of the cities linked to a scenic spot. The ID
 * constructor sets the key and then reads the row. A parameterless instance can be given M_OlID
 * and then LoadFromID called explicitly. GetOtherLocationFromSs reads no instance state and
 * returns a DataTable filled in a single query. Each method opens a connection from
 * DBConnection.GetConnection and closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace GARTETEC.UserQuery.Biz
{
    public class GartetecOtherLocation
    {
        /// <summary>
        /// The key LoadFromID queries by; every other field is copied from the row that has this
        /// OlID.
        /// </summary>
        private int m_OlID;
        private string m_OlName;
        private string m_OlContactor;
        private string m_OlPhone;
        private string m_OlFax;
        private string m_OlDescribe;
        /// <summary>
        /// Besides the fields shared with the hotel and restaurant classes, this record carries a
        /// sort value and a feature text, both read from columns of the same name.
        /// </summary>
        private int m_OlSort;
        private int m_OlLevel;
        private int m_OlState;
        private int m_OlCapatity;
        private string m_OlFeature;
        private string m_OlUrl;
        private int m_OlCityID;
        private string m_OlPrice;
        private int m_AddPersonID;
        private int m_VerifyID;
        private DateTime m_AddTime;
        private DateTime m_VerifyTime;
            

        /// <summary>
        /// All fields keep their defaults (0, null, DateTime.MinValue) until set through the
        /// properties or loaded by LoadFromID.
        /// </summary>
        public GartetecOtherLocation(){}

        /// <summary>
        /// The row is read inside the constructor, so a query or cast failure is thrown from the
        /// constructor itself.
        /// </summary>
        public GartetecOtherLocation(int existingID) 
        {
            m_OlID = existingID;
            LoadFromID();
        }

        /// <summary>
        /// When no row matches, the loop body never runs and all fields keep their earlier values.
        /// When several rows share the OlID, each one overwrites the fields and the last row read
        /// is the one kept.
        /// </summary>
        public void LoadFromID()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "select * from T_OtherLocation where OlID = @OlID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@OlID", m_OlID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // Each unboxing cast needs a non-null value of exactly that type. A DBNull
                    // anywhere throws InvalidCastException partway through, leaving the earlier
                    // fields already overwritten and the later ones unchanged.
                    m_OlName = (string)dr["OlName"];
                    m_OlContactor = (string)dr["OlContactor"];
                    m_OlPhone = (string)dr["OlPhone"];
                    m_OlFax = (string)dr["OlFax"];
                    m_OlDescribe = (string)dr["OlDescribe"];
                    m_OlSort = (int)dr["OlSort"];
                    m_OlLevel = (int)dr["OlLevel"];
                    m_OlState = (int)dr["OlState"];
                    m_OlCapatity = (int)dr["OlCapatity"];
                    m_OlFeature = (string)dr["OlFeature"];
                    m_OlUrl = (string)dr["OlUrl"];
                    m_OlCityID = (int)dr["OlCityID"];
                    m_OlPrice = (string)dr["OlPrice"];
                    m_AddPersonID = (int)dr["AddPersonID"];
                    m_VerifyID = (int)dr["VerifyID"];
                    // These casts need AddTime and VerifyTime to hold values for the load to
                    // finish.
                    m_AddTime = (DateTime)dr["AddTime"];
                    m_VerifyTime = (DateTime)dr["VerifyTime"];
                }
            }
            finally
            {
                // The connection is closed on every path, an exception included.
                conn.Close();
            }
        }

        public DataTable GetOtherLocationFromSs(int ssID)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // The join returns the columns of T_City, T_OtherLocation, T_SsToCity and
            // T_ScenicSpots together. A location is repeated once for each link row tying the spot
            // to the location's city, so a spot linked to two cities yields the locations of both.
            string sql = "SELECT * FROM T_City c INNER JOIN T_OtherLocation o ON c.CityID = o.OlCityID INNER JOIN T_SsToCity sc ON c.CityID = sc.CityID INNER JOIN T_ScenicSpots ss ON sc.SmID = ss.SmID where ss.SmID = @ssID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@ssID", ssID);
            // The connection is opened before Fill, so Fill does not close it; the finally block
            // closes it whether or not Fill throws.
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                // Column names that repeat across the joined tables, such as CityID and SmID, are
                // made unique in the filled table by a numeric suffix, so callers must read them
                // under the suffixed name.
                myDataAdapter.Fill(myDataSet, "Ol");
            }
            finally
            {
                conn.Close();
            }
            // The "Ol" table is created from the result schema even when no row matches, so an
            // empty table comes back rather than null.
            return myDataSet.Tables["Ol"];
        }

        /// <summary>
        /// Changing the ID only changes the key; the other fields still describe the previous
        /// record until LoadFromID runs again.
        /// </summary>
        public int M_OlID
        {
            get
            {
                return m_OlID;
            }
            set
            {
                m_OlID = value;
            }
        }

        public string M_OlName
        {
            get
            {
                return m_OlName;
            }
            set
            {
                m_OlName = value;
            }
        }

        public string M_OlContactor
        {
            get
            {
                return m_OlContactor;
            }
            set
            {
                m_OlContactor = value;
            }
        }

        public string M_OlPhone
        {
            get
            {
                return m_OlPhone;
            }
            set
            {
                m_OlPhone = value;
            }
        }

        public string M_OlFax
        {
            get
            {
                return m_OlFax;
            }
            set
            {
                m_OlFax = value;
            }
        }
        
        public string M_OlDescribe
        {
            get
            {
                return m_OlDescribe;
            }
            set
            {
                m_OlDescribe = value;
            }
        }
        
        public int M_OlSort
        {
            get
            {
                return m_OlSort;
            }
            set
            {
                m_OlSort = value;
            }
        }
        
        public int M_OlLevel
        {
            get
            {
                return m_OlLevel;
            }
            set
            {
                m_OlLevel = value;
            }
        }
        
        public int M_OlState
        {
            get
            {
                return m_OlState;
            }
            set
            {
                m_OlState = value;
            }
        }
        
        public int M_OlCapatity
        {
            get
            {
                return m_OlCapatity;
            }
            set
            {
                m_OlCapatity = value;
            }
        }
        
        public string M_OlFeature
        {
            get
            {
                return m_OlFeature;
            }
            set
            {
                m_OlFeature = value;
            }
        }

        public string M_OlUrl
        {
            get
            {
                return m_OlUrl;
            }
            set
            {
                m_OlUrl = value;
            }
        }
        
        public int M_OlCityID
        {
            get
            {
                return m_OlCityID;
            }
            set
            {
                m_OlCityID = value;
            }
        }
        
        public string M_OlPrice
        {
            get
            {
                return m_OlPrice;
            }
            set
            {
                m_OlPrice = value;
            }
        }
        
        public int M_AddPersonID
        {
            get
            {
                return m_AddPersonID;
            }
            set
            {
                m_AddPersonID = value;
            }
        }
        
        public int M_VerifyID
        {
            get
            {
                return m_VerifyID;
            }
            set
            {
                m_VerifyID = value;
            }
        }
        
        public DateTime M_AddTime
        {
            get
            {
                return m_AddTime;
            }
            set
            {
                m_AddTime = value;
            }
        }
        
        public DateTime M_VerifyTime
        {
            get
            {
                return m_VerifyTime;
            }
            set
            {
                m_VerifyTime = value;
            }
        }
    }
}
