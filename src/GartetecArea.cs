/*
 * Works out the bounding rectangle of the active scenic spots (SsState '1') in a city, a province
 * or a district. Each Get*Area call runs one MIN/MAX aggregate query over the spot coordinates and
 * stores the four results in fields that the M_ properties read back. The three queries differ
 * only in how far they join out from the spot-to-city link table: to the city, then to the
 * province, then to the district name. The object keeps its state between calls, so after a query
 * that matches nothing the properties still report the earlier rectangle, or zeros on a new
 * instance.
 */
using System;
using System.Data.SqlClient;

namespace GARTETEC.UserQuery.Biz
{
    public class GartetecArea
    {
        /// <summary>
        /// Left and Right take the smallest and largest SmX, and Bottom and Top take the smallest
        /// and largest SmY, so Y is read as growing upward. All four stay 0 until a Get*Area call
        /// returns a row, and each row sets all four together.
        /// </summary>
        private double m_Left;
        private double m_Top;
        private double m_Right;
        private double m_Bottom;

        public GartetecArea()
        { 
        
        }

        /// <summary>
        /// The rectangle that encloses the city's active spots. When the city has none, the four
        /// bounds stay as they were.
        /// </summary>
        public void GetCityArea(int cityID)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // With no GROUP BY, an aggregate over zero rows still yields one row of NULLs. The
            // HAVING COUNT(*) > 0 clause drops that row, and the unboxing casts below could not
            // turn DBNull into a double. Those casts also need SmX and SmY to come back as .NET
            // doubles, which SQL float columns do.
            string sql = "SELECT MIN(s.SmX) AS MinX, MAX(s.SmX) AS MaxX, MIN(s.SmY) AS MinY, MAX(s.SmY) AS MaxY " +
                         "FROM T_ScenicSpots as s INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID " +
                         "where (sc.CityID = @cityID and s.SsState = '1') HAVING COUNT(*) > 0";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@cityID", cityID);
            conn.Open();
            try
            {
                // An aggregate with no GROUP BY gives at most one row, so the loop body runs zero
                // times or once.
                SqlDataReader dr = command.ExecuteReader();
                // With no matching spot there is no row, and the bounds stay as they were.
                while (dr.Read())
                {
                    // Example: active spots at (2, 5) and (8, 1) give Left 2, Right 8, Bottom 1
                    // and Top 5.
                    m_Left = (double)dr["MinX"];
                    m_Right = (double)dr["MaxX"];
                    m_Bottom = (double)dr["MinY"];
                    m_Top = (double)dr["MaxY"];
                }
            }
            finally
            {
                conn.Close();
            }
        }

        public void GetProvinceArea(int provinceID)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // This query reaches the province by joining each spot's city row, so a spot linked to
            // several cities of one province is counted once per link; that does not change the
            // MIN and MAX values.
            string sql = "SELECT MIN(s.SmX) AS MinX, MAX(s.SmX) AS MaxX, MIN(s.SmY) AS MinY, MAX(s.SmY) AS MaxY " +
                         "FROM T_ScenicSpots as s INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID " +
                         "INNER JOIN T_City as c ON sc.CityID = c.CityID " +
                         "where (c.ProvinceID = @provinceID and s.SsState = '1') HAVING COUNT(*) > 0";
            SqlCommand command = new SqlCommand(sql, conn);
            command.Parameters.AddWithValue("@provinceID", provinceID);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                // With no matching spot there is no row, and the bounds stay as they were.
                while (dr.Read())
                {
                    m_Left = (double)dr["MinX"];
                    m_Right = (double)dr["MaxX"];
                    m_Bottom = (double)dr["MinY"];
                    m_Top = (double)dr["MaxY"];
                }
            }
            finally
            {
                conn.Close();
            }
        }

        public void GetDistrictArea(string districtName)
        {
            SqlConnection conn = DBConnection.GetConnection();
            // This query joins T_City and then T_Province, so a spot counts toward a district
            // through any of the cities it is linked to.
            string sql = "SELECT MIN(s.SmX) AS MinX, MAX(s.SmX) AS MaxX, MIN(s.SmY) AS MinY, MAX(s.SmY) AS MaxY " +
                         "FROM T_ScenicSpots as s INNER JOIN T_SsToCity as sc ON s.SmID = sc.SsID " +
                         "INNER JOIN T_City as c ON sc.CityID = c.CityID INNER JOIN T_Province as p ON c.ProvinceID = p.ProvinceID " +
                         "where (p.DistrictName = @districtName and s.SsState = '1') HAVING COUNT(*) > 0";
            SqlCommand command = new SqlCommand(sql, conn);
            // A null name is sent as DBNull. In SQL an equality test against NULL is never true,
            // so no row matches and the bounds stay as they were.
            command.Parameters.AddWithValue("@districtName", (object)districtName ?? DBNull.Value);
            conn.Open();
            try
            {
                SqlDataReader dr = command.ExecuteReader();
                // With no matching spot there is no row, and the bounds stay as they were.
                while (dr.Read())
                {
                    m_Left = (double)dr["MinX"];
                    m_Right = (double)dr["MaxX"];
                    m_Bottom = (double)dr["MinY"];
                    m_Top = (double)dr["MaxY"];
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Like the other three bounds, this setter stores a value directly, so a caller can also
        /// set the rectangle without querying.
        /// </summary>
        public double M_Left
        {
            get
            {
                return m_Left;
            }
            set
            {
                m_Left = value;
            }
        
        }

        public double M_Top
        {
            get
            {
                return m_Top;
            }
            set
            {
                m_Top = value;
            }
        
        }

        public double M_Right
        {
            get
            {
                return m_Right;
            }
            set
            {
                m_Right = value;
            }
        
        }


        public double M_Bottom
        {
            get
            {
                return m_Bottom;
            }
            set
            {
                m_Bottom = value;
            }
        
        }
    }
}
