/*
 * Checks GetCityArea against fixed sample rows. A known city is expected to set all four bounds of
 * GartetecArea. A city with no active spots is expected to leave whatever bounds were set
 * beforehand.
 */
using Xunit;

namespace GARTETEC.UserQuery.Biz.Tests
{
    /// <summary>
    /// The rectangle that encloses an area's active spots.
    /// </summary>
    public class AreaTests
    {
        [Fact]
        public void GivesTheRectangleOfACity()
        {
            GartetecArea area = new GartetecArea();

            area.GetCityArea(101);

            Assert.Equal(120.10, area.M_Left);
            Assert.Equal(120.50, area.M_Right);
            Assert.Equal(30.10, area.M_Bottom);
            Assert.Equal(30.25, area.M_Top);
        }

        [Fact]
        public void AnAreaWithoutSpotsLeavesTheBoundsAsTheyWere()
        {
            GartetecArea area = new GartetecArea();
            // Distinct preset values let the assertion tell an untouched bound from one
            // overwritten with zero.
            area.M_Left = 1;
            area.M_Top = 2;
            area.M_Right = 3;
            area.M_Bottom = 4;

            area.GetCityArea(999);

            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, new[] { area.M_Left, area.M_Top, area.M_Right, area.M_Bottom });
        }
    }
}
