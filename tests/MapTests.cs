/*
 * Runs GartetecMap and GartetecScenicSpot against fixed sample rows and compares the spot IDs that
 * each selection returns. NewMap fixes the scale range, so M_NowScale alone decides M_MapSsLevel.
 * The expected IDs depend on both the selection and that level.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace GARTETEC.UserQuery.Biz.Tests
{
    /// <summary>
    /// The map around a spot, and the spots that SetMap shows at a scale.
    /// </summary>
    public class MapTests
    {
        private static int[] SpotIDs(DataTable spots)
        {
            // Sorting without removing repeats ignores row order but still counts a spot that is
            // returned twice, as spot 3 is in several expectations.
            return spots.Rows.Cast<DataRow>().Select(row => (int)row["SmID"]).OrderBy(id => id).ToArray();
        }

        private static GartetecMap NewMap(double nowScale)
        {
            GartetecMap map = new GartetecMap();
            map.M_MapMaxScale = 1000000;
            map.M_MapMinScale = 15625;
            map.M_NowScale = nowScale;
            return map;
        }

        [Fact]
        public void CentresOnASpotWithTheServicesOfItsCity()
        {
            // Building from spot 1 is expected to centre on that spot's coordinates and to fill
            // the hotel, restaurant and other-service tables.
            GartetecMap map = new GartetecMap(1);

            Assert.Equal(120.15, map.M_CenterX);
            Assert.Equal(30.25, map.M_CenterY);
            Assert.Equal(new[] { 1, 2 }, map.M_HtTable.Rows.Cast<DataRow>().Select(row => (int)row["HtID"]).OrderBy(id => id));
            Assert.Equal(1, (int)((DataRow)Assert.Single(map.M_RtTable.Rows))["RtID"]);
            Assert.Equal(1, (int)((DataRow)Assert.Single(map.M_OlTable.Rows))["OlID"]);
        }

        [Fact]
        public void ShowsTheSpotsOfADistrictAProvinceACityAndARectangle()
        {
            GartetecMap map = NewMap(250000);

            map.SetMap("East");
            Assert.Equal(1, map.M_MapSsLevel);
            Assert.Equal(new[] { 1, 3, 3, 4 }, SpotIDs(map.M_SsTable));
            map.SetMap(1);
            Assert.Equal(new[] { 1, 3, 3 }, SpotIDs(map.M_SsTable));
            map.SetMap(1, 102);
            Assert.Equal(new[] { 3 }, SpotIDs(map.M_SsTable));
            map.SetMap(120.0, 30.0, 121.0, 32.0);
            Assert.Equal(new[] { 1, 3, 3, 4 }, SpotIDs(map.M_SsTable));
        }

        [Fact]
        public void TheScaleSetsTheLevelAndAScaleAboveTheMaximumKeepsIt()
        {
            GartetecMap map = NewMap(1000000);
            map.SetMap(1);
            Assert.Equal(0, map.M_MapSsLevel);
            Assert.Equal(new[] { 1 }, SpotIDs(map.M_SsTable));

            // At the minimum scale the level rises to 4, and spots 2 and 7 appear beyond the set
            // shown for province 1 at 250000.
            map.M_NowScale = 15625;
            map.SetMap(1);
            Assert.Equal(4, map.M_MapSsLevel);
            Assert.Equal(new[] { 1, 2, 3, 3, 7 }, SpotIDs(map.M_SsTable));

            // A scale above M_MapMaxScale is expected to keep the level from the previous call
            // rather than fall back to 0.
            map.M_NowScale = 2000000;
            map.SetMap(1);
            Assert.Equal(4, map.M_MapSsLevel);
        }

        [Fact]
        public void ARectangleLeavesOutASpotOnItsEdge()
        {
            GartetecScenicSpot spots = new GartetecScenicSpot();

            Assert.Equal(new[] { 1, 3, 3, 4 }, SpotIDs(spots.GetSsByMapSelect(120.14, 30.0, 120.6, 31.5, 4)));
            // Moving the left edge onto spot 1's x of 120.15 drops that spot, so a spot lying
            // exactly on the boundary is outside the selection.
            Assert.Equal(new[] { 3, 3, 4 }, SpotIDs(spots.GetSsByMapSelect(120.15, 30.0, 120.6, 31.5, 4)));
        }
    }
}
