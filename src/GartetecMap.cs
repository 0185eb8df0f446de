/*
 * Gathers what a map view shows: a centre point, the hotels, restaurants and other locations near
 * a scenic spot, and a table of scenic spots for a region or rectangle. The ID constructor fills
 * the centre and the three service tables from one spot. SetMap fills only the spot table, and
 * first derives a detail level from three scales that the caller must set beforehand through
 * M_MapMaxScale, M_MapMinScale and M_NowScale. That level caps the step of the spots returned, so
 * a view closer to the minimum scale lists spots of more steps.
 */
using System;
using System.Data;

namespace GARTETEC.UserQuery.Biz
{
    public class GartetecMap
    {
        private double m_CenterX;//中心点的X值
        private double m_CenterY;//中心点的Y值
        private int m_ZoomLevel;
        private DataTable m_SsTable;//景点数据集
        private DataTable m_HtTable;//饭店数据集
        private DataTable m_RtTable;//餐馆数据集
        private DataTable m_OlTable;//别的服务数据集
        private double m_NowScale;//现在的比例尺
        private double m_MapMaxScale;//最大的比例尺
        private double m_MapMinScale;//最小的比例尺
        private int m_MapSsLevel;

        public GartetecMap(){}

        /// <summary>
        /// GartetecScenicSpot only loads an active spot with a known step, so for any other ID the
        /// centre stays at (0, 0) while the three service tables are still queried by that ID. This
        /// constructor leaves the spot table null.
        /// </summary>
        public GartetecMap(int SmID)
        {
            GartetecScenicSpot eSs = new GartetecScenicSpot(SmID);
            m_CenterX = eSs.M_SsX;
            m_CenterY = eSs.M_SsY;

            GartetecHotel eHt = new GartetecHotel();
            m_HtTable = eHt.GetHotelFromSs(SmID);

            GartetecRestaurant eRt = new GartetecRestaurant();
            m_RtTable = eRt.GetRestaurantFromSs(SmID);

            GartetecOtherLocation eOl = new GartetecOtherLocation();
            m_OlTable = eOl.GetOtherLocationFromSs(SmID);
        }

        /// <summary>
        /// SetMapByBiz runs before the query so that the spot table is filtered by the level for
        /// the current scales, not a level left from an earlier call.
        /// </summary>
        public void SetMap(string districtName)
        {
            GartetecScenicSpot mSs = new GartetecScenicSpot();
            SetMapByBiz();
            m_SsTable = mSs.GetSsDataSet(districtName,m_MapSsLevel);
        }

        public void SetMap(int provinceID)
        { 
            GartetecScenicSpot mSs = new GartetecScenicSpot();
            SetMapByBiz();
            m_SsTable = mSs.GetSsDataSet(provinceID,m_MapSsLevel);
        }

        public void SetMap(int provinceID, int cityID)
        {
            GartetecScenicSpot mSs = new GartetecScenicSpot();
            SetMapByBiz();
            m_SsTable = mSs.GetSsDataSet(provinceID, cityID,m_MapSsLevel);
        }

        /// <summary>
        /// The rectangle is passed on as is, and the spot query keeps only points strictly inside
        /// it.
        /// </summary>
        public void SetMap(double left, double bottom, double right, double top)
        {
            GartetecScenicSpot mSs = new GartetecScenicSpot();
            SetMapByBiz();
            m_SsTable = mSs.GetSsByMapSelect(left, bottom, right, top, m_MapSsLevel);
        }

        private void SetMapByBiz()
        {
            // The layer count is one more than the truncated base-2 log of the scale range.
            // Example: max 6400 and min 100 give a ratio of 64, a log of 6 and 7 layers. Now scale
            // 800 gives a scaleRate of 8, or 2^3. Since 2.8 ≤ 3 < 4.2, band 2 matches and the
            // level becomes 2.
            int nLayers = (int)Math.Log(m_MapMaxScale / m_MapMinScale, 2) + 1; //比例尺一共的层
            double scaleRate = m_MapMaxScale / m_NowScale;//最大比例尺和现在的比例尺的比率
            // With 7 layers, bandWidth is 1.4, so band i covers scaleRate from 2^(1.4i) up to but
            // not including 2^(1.4(i+1)).
            double bandWidth = (double)nLayers / 5;
            // Five bands of width nLayers/5 together cover 1 ≤ scaleRate < 2^nLayers. A now scale
            // above the maximum, or at or below max / 2^nLayers, matches no band, so m_MapSsLevel
            // keeps its earlier value, which is 0 on a new map.
            for (int i = 0; i < 5; i++)
            {
                if (scaleRate >= Math.Pow(2, i*bandWidth)
                    && scaleRate < Math.Pow(2, (i + 1)*bandWidth))
                {
                    m_MapSsLevel = i;
                    break;                  
                }
            }
        }

      public double M_CenterX
      {
          get
          {
              return m_CenterX;
          }
          set
          {
              m_CenterX = value;
          }
      }

      public double M_CenterY
      {
          get
          {
              return m_CenterY;
          }
          set
          {
              m_CenterY = value;
          }
      }

      public DataTable M_HtTable
      {
          get
          {
              return m_HtTable;
          }
          set
          {
              m_HtTable = value;
          }
      }

      public DataTable M_RtTable
      {
          get
          {
              return m_RtTable;
          }
          set
          {
              m_RtTable = value;
          }
      }

      public DataTable M_OlTable
      {
          get
          {
              return m_OlTable;
          }
          set
          {
              m_OlTable = value;
          }
      }

      public DataTable M_SsTable
      {
          get
          {
              return m_SsTable;
          }
          set
          {
              m_SsTable = value;
          }
      }

      public double M_NowScale
      {
          get
          {
              return m_NowScale;
          }
          set
          {
              m_NowScale = value;
          }
      }

      public double M_MapMaxScale
      {
          get
          {
              return m_MapMaxScale;
          }
          set
          {
              m_MapMaxScale = value;
          }
      }

      public double M_MapMinScale
      {
          get
          {
              return m_MapMinScale;
          }
          set
          {
              m_MapMinScale = value;
          }
      }

      public int M_MapSsLevel
      {
          get
          {
              return m_MapSsLevel;
          }
          set 
          {
              m_MapSsLevel = value;
          }
      }
    }
}
