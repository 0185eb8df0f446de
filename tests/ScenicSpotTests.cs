/*
 * Loads GartetecScenicSpot by ID and checks its fields and lookup methods against fixed sample
 * rows. It also covers how an inactive spot, and a spot without an active description, come back.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace GARTETEC.UserQuery.Biz.Tests
{
    /// <summary>
    /// A scenic spot and its details, against db/sample.sql through the SQL Server stand-in
    /// (stubs/start).
    /// </summary>
    public class ScenicSpotTests
    {
        [Fact]
        public void LoadsAnActiveSpot()
        {
            GartetecScenicSpot spot = new GartetecScenicSpot(1);

            Assert.Equal("West Lake 西湖", spot.M_SsName);
            Assert.Equal(120.15, spot.M_SsX);
            Assert.Equal(30.25, spot.M_SsY);
            Assert.Equal(0, spot.M_SsStep);
            Assert.Equal(21, spot.M_VerifyPersonID);
            Assert.Equal(new DateTime(2026, 3, 1, 9, 30, 0), spot.M_AddTime);
        }

        [Fact]
        public void AnInactiveSpotIsNotLoaded()
        {
            // Spot 6 is inactive, so loading it is expected to leave every field at its default:
            // zero coordinates and a null name.
            GartetecScenicSpot spot = new GartetecScenicSpot(6);

            Assert.Equal(0, spot.M_SsX);
            Assert.Equal(0, spot.M_SsY);
            Assert.Null(spot.M_SsName);
        }

        [Fact]
        public void GivesStepTypeBehaviourDescriptionAndShownImages()
        {
            GartetecScenicSpot spot = new GartetecScenicSpot(1);

            Assert.Equal("World heritage", spot.GetSsStep());
            // The type text is compared exactly, including the run of three spaces between its two
            // parts.
            Assert.Equal("Nature   Lake", spot.GetSsType());
            Assert.Equal("Boating", spot.GetSsBe());
            DataRow describe = (DataRow)Assert.Single(spot.GetSsDescribe().Rows);
            Assert.Equal("A freshwater lake with causeways, temples and gardens on its shores.", describe["SdDescribe"]);
            // Only the images meant to be shown, IDs 1 and 2, are expected.
            Assert.Equal(new[] { 1, 2 }, spot.GetSsImage().Rows.Cast<DataRow>().Select(row => (int)row["SiID"]).OrderBy(id => id));
        }

        [Fact]
        public void ASpotWithoutAnActiveDescriptionGetsNull()
        {
            // GetSsDescribe gives null, not an empty table, when no active description exists, so
            // callers must check the result before reading Rows.
            Assert.Null(new GartetecScenicSpot(2).GetSsDescribe());
        }
    }
}
