/*
 * Loads one hotel record by its ID into private fields exposed through get/set properties, and
 * lists the hotels of the cities linked to a scenic spot. The ID constructor sets the key and then
 * reads the row at once. A parameterless instance can be given M_HtID and then LoadFromID called
 * by hand. GetHotelFromSs uses none of the instance fields and returns a DataTable filled in one
 * query. Each method opens a connection from DBConnection.GetConnection and closes it in a finally
 * block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace GARTETEC.UserQuery.Biz
{
    public class GartetecHotel
    {
        /// <summary>
        /// The key that LoadFromID filters on; the other fields are filled from the row with this
        /// HtID.
        /// </summary>
        private int m_HtID;
        private string m_HtName;
        private string m_HtContactor;
        private string m_HtPhone;
        private string m_HtFax;
        private string m_HtDescribe;
        private int m_HtStarLevel;
        private int m_HtLevel;
        private int m_HtState;
        private int m_HtCapatity;
        private string m_HtUrl;
        private int m_HtCityID;
        private string m_HtPrice;
        private int m_AddPersonID;
        private int m_VerifyID;
        private DateTime m_AddTime;
        private DateTime m_VerifyTime;
            

        /// <summary>
        /// Leaves every field at its default (0, null, or DateTime.MinValue) until the properties
        /// are set or LoadFromID runs.
        /// </summary>
        public GartetecHotel(){}

        /// <summary>
        /// Runs a database query during construction, so any SQL or cast error surfaces from the
        /// constructor call.
        /// </summary>
        public GartetecHotel(int existingID) 
        {
            m_HtID = existingID;
            LoadFromID();
        }

        /// <summary>
        /// If no row has this HtID, the loop never runs and every field keeps its earlier value. If
        /// several rows match, each one overwrites the fields in turn and the last row read wins.
        /// </summary>
        public void LoadFromID()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "select * from T_Hotel where HtID = @HtID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@HtID", m_HtID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // Each unboxing cast needs a non-null column of the matching type; a DBNull in
                    // any column, such as an empty fax, throws InvalidCastException and leaves the
                    // fields before it already overwritten.
                    m_HtName = (string)dr["HtName"];
                    m_HtContactor = (string)dr["HtContactor"];
                    m_HtPhone = (string)dr["HtPhone"];
                    m_HtFax = (string)dr["HtFax"];
                    m_HtDescribe = (string)dr["HtDescribe"];
                    m_HtStarLevel = (int)dr["HtStarLevel"];
                    m_HtLevel = (int)dr["HtLevel"];
                    m_HtState = (int)dr["HtState"];
                    m_HtCapatity = (int)dr["HtCapatity"];
                    m_HtUrl = (string)dr["HtUrl"];
                    m_HtCityID = (int)dr["HtCityID"];
                    m_HtPrice = (string)dr["HtPrice"];
                    m_AddPersonID = (int)dr["AddPersonID"];
                    m_VerifyID = (int)dr["VerifyID"];
                    // The DateTime casts need AddTime and VerifyTime to hold values; a record that
                    // has not been verified yet would need VerifyTime filled for this load to
                    // succeed.
                    m_AddTime = (DateTime)dr["AddTime"];
                    m_VerifyTime = (DateTime)dr["VerifyTime"];
                }
            }
            finally
            {
                // The connection is closed on every path, an exception during the read included.
                conn.Close();
            }
        }

        public DataTable GetHotelFromSs(int ssID)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // SELECT * over four joined tables returns the columns of all of them. A hotel appears
            // once for each link row that ties the spot to the hotel's city, so a spot linked to
            // two cities lists the hotels of both.
            string sql = "SELECT * FROM T_City c INNER JOIN T_Hotel h ON c.CityID = h.HtCityID INNER JOIN T_SsToCity sc ON c.CityID = sc.CityID INNER JOIN T_ScenicSpots ss ON sc.SmID = ss.SmID where ss.SmID = @ssID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@ssID", ssID);
            // The adapter runs the command on the connection opened below. Because the connection
            // is already open when Fill starts, Fill leaves it open, and the finally block closes
            // it.
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                // Names shared by several tables, such as CityID in T_City and T_SsToCity, get a
                // numeric suffix in the filled table so that each column name is unique.
                myDataAdapter.Fill(myDataSet, "Ht");
            }
            finally
            {
                conn.Close();
            }
            // Fill creates the "Ht" table from the result schema even when no row matches, so the
            // result is an empty table rather than null.
            return myDataSet.Tables["Ht"];
        }

        /// <summary>
        /// Setting this does not reload the other fields; call LoadFromID afterwards to read the
        /// matching row.
        /// </summary>
        public int M_HtID
        {
            get
            {
                return m_HtID;
            }
            set
            {
                m_HtID = value;
            }
        }
        
        public string M_HtName
        {
            get
            {
                return m_HtName;
            }
            set
            {
                m_HtName = value;
            }
        }

        public string M_HtContactor
        {
            get
            {
                return m_HtContactor;
            }
            set
            {
                m_HtContactor = value;
            }
        }

        public string M_HtPhone
        {
            get
            {
                return m_HtPhone;
            }
            set
            {
                m_HtPhone = value;
            }
        }

        public string M_HtFax
        {
            get
            {
                return m_HtFax;
            }
            set
            {
                m_HtFax = value;
            }
        }
        
        public string M_HtDescribe
        {
            get
            {
                return m_HtDescribe;
            }
            set
            {
                m_HtDescribe = value;
            }
        }
        
        public int M_HtStarLevel
        {
            get
            {
                return m_HtStarLevel;
            }
            set
            {
                m_HtStarLevel = value;
            }
        }
        
        public int M_HtLevel
        {
            get
            {
                return m_HtLevel;
            }
            set
            {
                m_HtLevel = value;
            }
        }
        
        public int M_HtState
        {
            get
            {
                return m_HtState;
            }
            set
            {
                m_HtState = value;
            }
        }
        
        public int M_HtCapatity
        {
            get
            {
                return m_HtCapatity;
            }
            set
            {
                m_HtCapatity = value;
            }
        }
        
        public string M_HtUrl
        {
            get
            {
                return m_HtUrl;
            }
            set
            {
                m_HtUrl = value;
            }
        }
        
        public int M_HtCityID
        {
            get
            {
                return m_HtCityID;
            }
            set
            {
                m_HtCityID = value;
            }
        }
        
        public string M_HtPrice
        {
            get
            {
                return m_HtPrice;
            }
            set
            {
                m_HtPrice = value;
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
