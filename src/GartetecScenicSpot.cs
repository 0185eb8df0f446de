/*
 * Reads scenic spots from the database in two ways. An instance built with a spot ID loads that
 * spot's own fields and serves per-spot lookups: description rows, step name, type, behaviour and
 * images, all keyed by the stored ID. The GetSs* methods read no instance state and return
 * DataTables of active spots selected by district, province, city or coordinate rectangle, capped
 * at a maximum step level. Each method opens a connection from DBConnection.GetConnection and
 * closes it in a finally block, including the ones that return from inside the try.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace GARTETEC.UserQuery.Biz
{
    public class GartetecScenicSpot
    {
        /// <summary>
        /// Set only by the ID constructor. On a parameterless instance it stays 0, and the per-spot
        /// lookups then query for spot ID 0.
        /// </summary>
        private int m_SsID;
        private double m_SsX;
        private double m_SsY;
        private string m_SsName;
        private int m_SsState;
        private int m_SsStep;
        private int m_AddPersonID;
        private int m_VerifyPersonID;
        private DateTime m_AddTime;
        private DateTime m_VerifyTime;

        public GartetecScenicSpot(){}


        /// <summary>
        /// The load runs inside the constructor, so a query or cast error is thrown from here.
        /// </summary>
        public GartetecScenicSpot(int existingSmID) 
        {
            m_SsID = existingSmID;
            LoadFromID();
        }

        /// <summary>
        /// If the spot is inactive or its step has no T_SsStep row, the inner join returns nothing
        /// and every field keeps its default, such as coordinates (0, 0).
        /// </summary>
        private void LoadFromID()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM T_ScenicSpots AS a INNER JOIN T_SsStep AS b ON a.SsStep = b.StepID WHERE a.SmID = @SsID and a.SsState = '1'";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@SsID", m_SsID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // These unboxing casts need non-null columns of the matching .NET type; SmX
                    // and SmY must arrive as doubles, so SQL float columns.
                    m_SsX = (double)dr["SmX"];
                    m_SsY = (double)dr["SmY"];
                    m_SsName = (string)dr["SsName"];
                    m_SsState = (int)dr["SsState"];
                    m_SsStep = (int)dr["SsStep"];
                    m_AddPersonID = (int)dr["AddPersonID"];
                    // The column read is VerifyID, stored under the name m_VerifyPersonID.
                    m_VerifyPersonID = (int)dr["VerifyID"];
                    m_AddTime = (DateTime)dr["AddTime"];
                    m_VerifyTime = (DateTime)dr["VerifyTime"];
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns every active spot whose step is at most ssLevel in the district's provinces,
        /// with all columns of the five joined tables. Example: level 2 keeps steps 0, 1 and 2. A
        /// spot linked to two cities of the district appears twice.
        /// </summary>
        public DataTable GetSsDataSet(string districtName,int ssLevel)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // The nested join groups step, spot and link before attaching the group to the city
            // through the trailing ON; as all the joins are inner joins, the rows are the same as
            // with a flat join chain.
            string sql = "SELECT * FROM T_Province as p INNER JOIN T_City as c ON p.ProvinceID = c.ProvinceID " +
                         "INNER JOIN T_SsStep as ss INNER JOIN T_ScenicSpots as s ON ss.StepID = s.SsStep " +
                         "INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID ON c.CityID = sc.CityID " +
                         " where (p.DistrictName = @districtName and ss.StepID <= @ssLevel and s.SsState = '1')";
            SqlCommand command = new SqlCommand(sql, conn);
            // A null name is sent as DBNull; an equality test against NULL is never true in SQL,
            // so the table comes back empty.
            command.Parameters.AddWithValue("@districtName", (object)districtName ?? DBNull.Value);
            command.Parameters.AddWithValue("@ssLevel", ssLevel);
            
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                myDataAdapter.Fill(myDataSet, "Ss");
            }
            finally
            {
                conn.Close();
            }
            // Fill builds the table from the result schema even when no row matches, so the result
            // is empty rather than null.
            return myDataSet.Tables["Ss"];
        }

        public DataTable GetSsDataSet(int provinceID, int ssLevel)
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM T_Province as p INNER JOIN T_City as c ON p.ProvinceID = c.ProvinceID " +
                         "INNER JOIN T_SsStep as ss INNER JOIN T_ScenicSpots as s ON ss.StepID = s.SsStep " +
                         "INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID ON c.CityID = sc.CityID where (p.ProvinceID = @provinceID and ss.StepID <= @ssLevel and s.SsState = '1')";
            
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@provinceID", provinceID);
            command.Parameters.AddWithValue("@ssLevel", ssLevel);

            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                myDataAdapter.Fill(myDataSet, "Ss");
            }
            finally
            {
                conn.Close();
            }
            return myDataSet.Tables["Ss"];
        }

        /// <summary>
        /// The province and city tests both apply, so a city ID outside the given province returns
        /// an empty table.
        /// </summary>
        public DataTable GetSsDataSet(int proviceID, int cityID, int ssLevel)
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM T_Province as p INNER JOIN T_City as c ON p.ProvinceID = c.ProvinceID " +
                         "INNER JOIN T_SsStep as ss INNER JOIN T_ScenicSpots as s ON ss.StepID = s.SsStep " +
                         "INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID ON c.CityID = sc.CityID where (p.ProvinceID = @proviceID and  c.CityID = @cityID and ss.StepID <= @ssLevel and s.SsState = '1')";
            
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@proviceID", proviceID);
            command.Parameters.AddWithValue("@cityID", cityID);
            command.Parameters.AddWithValue("@ssLevel", ssLevel);

            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                myDataAdapter.Fill(myDataSet, "Ss");
            }
            finally
            {
                conn.Close();
            }
            return myDataSet.Tables["Ss"];
        }

        /// <summary>
        /// The bounds are strict, so a spot lying exactly on an edge is left out. Example: left 0
        /// and right 10 keep x = 5 but drop x = 10. A rectangle with left above right matches
        /// nothing.
        /// </summary>
        public DataTable GetSsByMapSelect(double left, double bottom, double right, double top, int ssLevel)
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM  T_Province as p INNER JOIN T_City as c ON p.ProvinceID = c.ProvinceID " +
                         "INNER JOIN T_SsStep as ss INNER JOIN T_ScenicSpots as s ON ss.StepID = s.SsStep " +
                         "INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID ON c.CityID = sc.CityID " +
                         "where ( s.SmX > @left and s.SmX < @right" +
                         " and s.SmY > @bottom and s.SmY < @top and ss.StepID <= @ssLevel and s.SsState = '1')";

           SqlCommand command = new SqlCommand(sql, conn);
           // The parameters are matched by name, so the order in which they are added does not
           // matter.
           command.Parameters.AddWithValue("@left", left);
           command.Parameters.AddWithValue("@right", right);
           command.Parameters.AddWithValue("@bottom", bottom);
           command.Parameters.AddWithValue("@top", top);
           command.Parameters.AddWithValue("@ssLevel", ssLevel);
            
           SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                myDataAdapter.Fill(myDataSet, "Ss");
            }
            finally
            {
                conn.Close();
            }
            return myDataSet.Tables["Ss"];
        }

        /// <summary>
        /// Unlike GetSsImage, which returns an empty table, this method returns null when the spot
        /// has no active description rows, so callers must check for null.
        /// </summary>
        public DataTable GetSsDescribe()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM T_SsDescribe WHERE (SdState=1 and  SsID = @SsID)";

            SqlCommand command = new SqlCommand(sql,conn);
            command.Parameters.AddWithValue("@SsID", m_SsID);

            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            myDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                myDataAdapter.Fill(myDataSet, "SsDe");
            }
            finally
            {
                conn.Close();
            }
            // The null result is decided after the finally block has closed the connection.
            if (myDataSet.Tables["SsDe"].Rows.Count != 0)
            {
                return myDataSet.Tables["SsDe"];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This lookup does not filter on SsState, unlike LoadFromID, so it also answers for
        /// inactive spots. It returns null when there is no matching row.
        /// </summary>
        public string GetSsStep()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT step.StepName FROM T_ScenicSpots as s inner join T_SsStep as step on s.SsStep = step.StepID WHERE s.SmID = @SsID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@SsID", m_SsID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();

                if (dr.Read())
                {
                    // ToString turns a DBNull step name into an empty string, so a spot with a
                    // step but no name yields "" rather than null. Returning from inside try still
                    // runs the finally close.
                    return dr["StepName"].ToString();
                }
                else 
                {
                    return null; 
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Only the first row is read, so a spot linked to several types reports just one of them,
        /// and without ORDER BY which one is not fixed.
        /// </summary>
        public string GetSsType()
        { 
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT type.SsTypeName,type.SsBigTypeName FROM T_SsToType as st inner join T_SsType as type on st.SsTypeID = type.SsTypeID WHERE st.SsID = @SsID";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@SsID", m_SsID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();

                if (dr.Read())
                {
                    // Example: a big type "Nature" and a type "Lake" give "Nature   Lake", with
                    // three spaces between. A DBNull part contributes an empty string.
                    return dr["SsBigTypeName"]+ "   "+dr["SsTypeName"];
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Only the first linked behaviour is returned, and null when the spot has none.
        /// </summary>
        public string GetSsBe()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT b.BeName FROM T_SsToBe as stb inner join T_Behavior as b on stb.BeID = b.BeID WHERE stb.SsID = @SsID";
             SqlCommand command = new SqlCommand(sql, conn);
             command.Parameters.AddWithValue("@SsID", m_SsID);
             conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                if(dr.Read())
                {
                    // Unlike the ToString in GetSsStep, this cast throws InvalidCastException when
                    // BeName is DBNull.
                    return (string)dr["BeName"];
                }else 
                {
                    return null;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the active images linked to the stored spot ID, as an empty table rather than
        /// null when there are none. The table name "Ss" only names the table inside this method's
        /// own DataSet.
        /// </summary>
        public DataTable GetSsImage()
        {
            SqlConnection conn = DBConnection.GetConnection();
            string sql = "SELECT * FROM  T_SsToSi as sti INNER JOIN T_SsImages as si ON sti.SiID = si.SiID where (si.SiState=1 and  sti.SsID = @SsID)";
          
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@SsID", m_SsID);

            SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter();
            mySqlDataAdapter.SelectCommand = command;
            conn.Open();
            DataSet myDataSet = new DataSet();
            try
            {
                mySqlDataAdapter.Fill(myDataSet, "Ss");
            }
            finally
            {
                conn.Close();
            }
            return myDataSet.Tables["Ss"];
        }

        /// <summary>
        /// Holds the SmX value loaded by LoadFromID; GartetecMap reads it, together with M_SsY, as
        /// the map centre.
        /// </summary>
        public double M_SsX
        {
            get
            {
                return m_SsX;
            }
            set
            {
                m_SsX = value;
            }
        }

        public double M_SsY
        {
            get
            {
                return m_SsY;
            }
            set
            {
                m_SsY = value;
            }
        }
        
        public string M_SsName
        {
            get
            {
                return m_SsName;
            }
            set
            {
                m_SsName = value;
            }
        }
        
        public int M_SsState
        {
            get
            {
                return m_SsState;
            }
            set
            {
                m_SsState = value;
            }
        }

        public int M_SsStep
        {
            get
            {
                return m_SsStep;
            }
            set
            {
                m_SsStep = value;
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
        
        /// <summary>
        /// Holds the value of the VerifyID column, under this property name.
        /// </summary>
        public int M_VerifyPersonID
        {
            get
            {
                return m_VerifyPersonID;
            }
            set
            {
                m_VerifyPersonID = value;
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
