/*
 * Loads a hotel, a restaurant and another service by ID and checks that their fields are filled
 * from fixed sample rows. It then checks that GetHotelFromSs gathers hotels across every city a
 * spot belongs to.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace GARTETEC.UserQuery.Biz.Tests
{
    /// <summary>
    /// A hotel, a restaurant and another service, and the services of a spot's cities.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void LoadsAHotel()
        {
            GartetecHotel hotel = new GartetecHotel(3);

            Assert.Equal("Harbour Hotel", hotel.M_HtName);
            Assert.Equal("0574-87003001", hotel.M_HtPhone);
            Assert.Equal(4, hotel.M_HtStarLevel);
            Assert.Equal(300, hotel.M_HtCapatity);
            // Hotel 3 lies in city 102, one of spot 3's cities, which is why it appears in the
            // last test.
            Assert.Equal(102, hotel.M_HtCityID);
            Assert.Equal(new DateTime(2026, 4, 4, 9, 0, 0), hotel.M_VerifyTime);
        }

        [Fact]
        public void LoadsARestaurant()
        {
            GartetecRestaurant restaurant = new GartetecRestaurant(2);

            Assert.Equal("Seafood House", restaurant.M_RtName);
            Assert.Equal("Yellow croaker", restaurant.M_RtFeature);
            Assert.Equal(102, restaurant.M_RtCityID);
            Assert.Equal(120, restaurant.M_RtCapatity);
        }

        [Fact]
        public void LoadsAnOtherService()
        {
            GartetecOtherLocation other = new GartetecOtherLocation(3);

            Assert.Equal("Taxi Stand", other.M_OlName);
            Assert.Equal(3, other.M_OlSort);
            Assert.Equal("Open all night", other.M_OlFeature);
            Assert.Equal(301, other.M_OlCityID);
        }

        [Fact]
        public void ASpotInTwoCitiesGetsTheHotelsOfBoth()
        {
            // Spot 3 belongs to two cities, so the hotels of both, 1 to 3, are expected in one
            // table with no repeats.
            DataTable hotels = new GartetecHotel().GetHotelFromSs(3);

            Assert.Equal(new[] { 1, 2, 3 }, hotels.Rows.Cast<DataRow>().Select(row => (int)row["HtID"]).OrderBy(id => id));
        }
    }
}
