namespace GARTETEC.UserQuery.Biz
{
    /// <summary>
    /// A holder for a map rectangle: left, top, right and bottom coordinates.
    /// </summary>
    public class GartetecArea
    {
        private double m_Left;
        private double m_Top;
        private double m_Right;
        private double m_Bottom;

        public GartetecArea()
        { 
        
        }

        /// <summary>
        /// Has no body, so calling it leaves the four bounds at whatever they were, 0 by default.
        /// </summary>
        public void GetCityArea(int cityID)
        {
       
        }

        public void GetProvinceArea(int provinceID)
        { 
        }

        public void GetDistrictArea(string districtName)
        { 
        }

        /// <summary>
        /// The bounds are plain values with no check that left is below right or bottom below top.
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
