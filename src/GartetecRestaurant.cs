/*
 * Loads one record from T_Restaurant by its ID into private fields behind get/set properties, and
 * lists the restaurants of the cities linked to a scenic spot. The ID constructor stores the key
 * and then reads the row. An instance made without an ID can have M_RtID set and then LoadFromID
 * called. GetRestaurantFromSs uses no instance fields and returns a DataTable filled in a single
 * query. Each method takes a connection from DBConnection.GetConnection, opens it, and closes it
 * in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace GARTETEC.UserQuery.Biz
{
    public class GartetecRestaurant
    {
        /// <summary>
        /// The key LoadFromID filters on; every other field is copied from the row with this RtID.
        /// </summary>
        private int m_RtID;
        private string m_RtName;
        private string m_RtContactor;
        private string m_RtPhone;
        private string m_RtFax;
        private string m_RtDescribe;
        private int m_RtStarLevel;
        private int m_RtLevel;
        private int m_RtState;
        private int m_RtCityID;
        /// <summary>
        /// Like the other-location record and unlike the hotel, a restaurant carries a feature text
        /// next to its star level.
        /// </summary>
        private string m_RtFeature;
        private int m_RtCapatity;
        private string m_RtUrl;
        private string m_RtPrice;
        private int m_AddPersonID;
        private int m_VerifyID;
        private DateTime m_AddTime;
        private DateTime m_VerifyTime;
            

        /// <summary>
        /// Fields hold their defaults (0, null, DateTime.MinValue) until assigned or loaded.
        /// </summary>
        public GartetecRestaurant(){}

        /// <summary>
        /// The query runs during construction, so a database or cast error is thrown from the
        /// constructor call.
        /// </summary>
        public GartetecRestaurant(int existingID) 
        {
            m_RtID = existingID;
            LoadFromID();
        }

        /// <summary>
        /// If no row has this RtID, the fields keep whatever they held before. If several rows
        /// match, the loop overwrites the fields once per row and the last row read wins.
        /// </summary>
        public void LoadFromID()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "select * from T_Restaurant where RtID = @RtID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@RtID", m_RtID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // Each unboxing cast requires a non-null value of that exact type. One DBNull
                    // column throws InvalidCastException after the earlier fields are already
                    // replaced, so a failed load can leave a mix of old and new values.
                    m_RtName = (string)dr["RtName"];
                    m_RtContactor = (string)dr["RtContactor"];
                    m_RtPhone = (string)dr["RtPhone"];
                    m_RtFax = (string)dr["RtFax"];
                    m_RtDescribe = (string)dr["RtDescribe"];
                    m_RtStarLevel = (int)dr["RtStarLevel"];
                    m_RtLevel = (int)dr["RtLevel"];
                    m_RtState = (int)dr["RtState"];
                    m_RtCityID = (int)dr["RtCityID"];
                    m_RtFeature = (string)dr["RtFeature"];
                    m_RtCapatity = (int)dr["RtCapatity"];
                    m_RtUrl = (string)dr["RtUrl"];
                    m_RtPrice = (string)dr["RtPrice"];
                    m_AddPersonID = (int)dr["AddPersonID"];
                    m_VerifyID = (int)dr["VerifyID"];
                    // Both time columns must hold a value; a DBNull in either one stops the load
                    // at that point.
                    m_AddTime = (DateTime)dr["AddTime"];
                    m_VerifyTime = (DateTime)dr["VerifyTime"];
                }
            }
            finally
            {
                // The reader is never closed on its own; closing the connection here ends it.
                conn.Close();
            }
        }

        public DataTable GetRestaurantFromSs(int ssID)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // SELECT * brings back the columns of T_City, T_Restaurant, T_SsToCity and
            // T_ScenicSpots. A restaurant is listed once for each link row tying the spot to the
            // restaurant's city, so a spot linked to two cities yields the restaurants of both.
            string sql = "SELECT * FROM T_City c INNER JOIN T_Restaurant r ON c.CityID = r.RtCityID INNER JOIN T_SsToCity sc ON c.CityID = sc.CityID INNER JOIN T_ScenicSpots ss ON sc.SmID = ss.SmID where ss.SmID = @ssID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@ssID", ssID);
            // The connection is opened before Fill, so Fill leaves it open and the finally block
            // below closes it on success and on failure.
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                // Columns sharing a name across the joined tables, such as CityID and SmID, get a
                // numeric suffix in the filled table so that every column name stays unique.
                myDataAdapter.Fill(myDataSet, "Rt");
            }
            finally
            {
                conn.Close();
            }
            // Fill creates the "Rt" table from the result schema even for zero matches, so callers
            // get an empty table, not null.
            return myDataSet.Tables["Rt"];
        }

        /// <summary>
        /// Setting the ID does not refresh the other fields; they still describe the earlier record
        /// until LoadFromID is called.
        /// </summary>
        public int M_RtID
        {
            get
            {
                return m_RtID;
            }
            set
            {
                m_RtID = value;
            }
        }
        
        public string M_RtName
        {
            get
            {
                return m_RtName;
            }
            set
            {
                m_RtName = value;
            }
        }

        public string M_RtContactor
        {
            get
            {
                return m_RtContactor;
            }
            set
            {
                m_RtContactor = value;
            }
        }
        
        public string M_RtPhone
        {
            get
            {
                return m_RtPhone;
            }
            set
            {
                m_RtPhone = value;
            }
        }
        
        public string M_RtFax
        {
            get
            {
                return m_RtFax;
            }
            set
            {
                m_RtFax = value;
            }
        }
        
        public string M_RtDescribe
        {
            get
            {
                return m_RtDescribe;
            }
            set
            {
                m_RtDescribe = value;
            }
        }

        public int M_RtStarLevel
        {
            get
            {
                return m_RtStarLevel;
            }
            set
            {
                m_RtStarLevel = value;
            }
        }
        
        public int M_RtLevel
        {
            get
            {
                return m_RtLevel;
            }
            set
            {
                m_RtLevel = value;
            }
        }
        
        public int M_RtState
        {
            get
            {
                return m_RtState;
            }
            set
            {
                m_RtState = value;
            }
        }

        public int M_RtCityID
        {
            get
            {
                return m_RtCityID;
            }
            set
            {
                m_RtCityID = value;
            }
        }
        
        public string M_RtFeature
        {
            get
            {
                return m_RtFeature;
            }
            set
            {
                m_RtFeature = value;
            }
        }
        
        public int M_RtCapatity
        {
            get
            {
                return m_RtCapatity;
            }
            set
            {
                m_RtCapatity = value;
            }
        }
        
        public string M_RtUrl
        {
            get
            {
                return m_RtUrl;
            }
            set
            {
                m_RtUrl = value;
            }
        }

        public string M_RtPrice
        {
            get
            {
                return m_RtPrice;
            }
            set
            {
                m_RtPrice = value;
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
