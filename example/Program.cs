/*
 * Runs one query against the GARTETEC.UserQuery.Biz classes, chosen by the command line, and
 * prints what comes back. Scalar results are printed by reflection through PrintProperties, and
 * tables row by row through PrintRows. Main checks a command word together with its argument
 * count, and ShowMap checks the map subtype against its own count. Any mismatch prints the usage
 * text and exits with 1.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using GARTETEC.UserQuery.Biz;

namespace GARTETEC.UserQuery.Example
{
    /// <summary>
    /// Plays the web pages' part: a command word and its input on the command line, then what the
    /// library returns.
    /// </summary>
    public class Program
    {
        private const string Usage =
            "usage: Example.exe spot ID | hotel ID | restaurant ID | other ID | near ID\n" +
            "     | map SCALE district NAME | map SCALE province ID | map SCALE city PROVINCEID CITYID\n" +
            "     | map SCALE rect LEFT BOTTOM RIGHT TOP\n" +
            "     | area city ID | area province ID | area district NAME";

        public static int Main(string[] args)
        {
            // double.Parse in ShowMap and the printing of doubles follow the thread culture, so
            // setting the invariant culture here makes "." the decimal separator on every machine.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The case key is the first argument plus the total argument count: "map 1000 rect 1 2
            // 3 4" gives "map 7", and no arguments gives "", which reaches the usage text.
            string command = args.Length > 0 ? args[0] + " " + args.Length : "";
            switch (command)
            {
                case "spot 2":
                    // A non-numeric ID makes int.Parse throw FormatException, which Main does not
                    // catch.
                    ShowSpot(int.Parse(args[1]));
                    break;
                case "hotel 2":
                    PrintProperties(new GartetecHotel(int.Parse(args[1])));
                    break;
                case "restaurant 2":
                    PrintProperties(new GartetecRestaurant(int.Parse(args[1])));
                    break;
                case "other 2":
                    PrintProperties(new GartetecOtherLocation(int.Parse(args[1])));
                    break;
                case "near 2":
                    GartetecMap near = new GartetecMap(int.Parse(args[1]));
                    Console.WriteLine("center: " + near.M_CenterX + ", " + near.M_CenterY);
                    PrintRows("hotels", near.M_HtTable);
                    PrintRows("restaurants", near.M_RtTable);
                    PrintRows("other services", near.M_OlTable);
                    break;
                // Counts 4, 5 and 7 cover the district and province forms, the city form and the
                // rect form; ShowMap works out which form was meant.
                case "map 4":
                case "map 5":
                case "map 7":
                    // ShowMap returns false when the subtype does not match the count, e.g. "map
                    // 1000 city 3" is "map 4" but city needs five arguments.
                    if (!ShowMap(args))
                    {
                        goto default;
                    }
                    break;
                case "area 3":
                    GartetecArea area = new GartetecArea();
                    // An unknown area kind jumps to the usage text before anything is printed.
                    if (args[1] == "city")
                    {
                        area.GetCityArea(int.Parse(args[2]));
                    }
                    else if (args[1] == "province")
                    {
                        area.GetProvinceArea(int.Parse(args[2]));
                    }
                    else if (args[1] == "district")
                    {
                        area.GetDistrictArea(args[2]);
                    }
                    else
                    {
                        goto default;
                    }
                    // Only the properties are printed, so this shows whatever state the Get...Area
                    // call above left on the object.
                    PrintProperties(area);
                    break;
                default:
                    Console.WriteLine(Usage);
                    return 1;
            }
            return 0;
        }

        private static void ShowSpot(int smID)
        {
            GartetecScenicSpot spot = new GartetecScenicSpot(smID);
            PrintProperties(spot);
            Console.WriteLine("step: " + spot.GetSsStep());
            Console.WriteLine("type: " + spot.GetSsType());
            Console.WriteLine("behaviour: " + spot.GetSsBe());
            DataTable describe = spot.GetSsDescribe();
            // A missing description is reported as text rather than passed to PrintRows, which
            // reads table.Rows directly.
            if (describe == null)
            {
                Console.WriteLine("description: none");
            }
            else
            {
                PrintRows("description", describe);
            }
            PrintRows("images", spot.GetSsImage());
        }

        private static bool ShowMap(string[] args)
        {
            GartetecMap map = new GartetecMap();
            map.M_MapMaxScale = 1000000;
            map.M_MapMinScale = 15625;
            // Scale limits and the current scale are all set on the map before the SetMap overload
            // that matches the subtype is called.
            map.M_NowScale = double.Parse(args[1]);
            if (args[2] == "district" && args.Length == 4)
            {
                map.SetMap(args[3]);
            }
            else if (args[2] == "province" && args.Length == 4)
            {
                map.SetMap(int.Parse(args[3]));
            }
            else if (args[2] == "city" && args.Length == 5)
            {
                map.SetMap(int.Parse(args[3]), int.Parse(args[4]));
            }
            else if (args[2] == "rect" && args.Length == 7)
            {
                map.SetMap(double.Parse(args[3]), double.Parse(args[4]), double.Parse(args[5]), double.Parse(args[6]));
            }
            else
            {
                return false;
            }
            Console.WriteLine("level: " + map.M_MapSsLevel);
            PrintRows("spots", map.M_SsTable);
            return true;
        }

        private static void PrintProperties(object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                // Each public property is read with no index arguments; a null value prints as
                // empty text, because string concatenation treats null as "".
                Console.WriteLine(property.Name + " = " + property.GetValue(item, null));
            }
        }

        private static void PrintRows(string title, DataTable table)
        {
            // The row count is printed even when it is zero, so an empty table still shows its
            // title.
            Console.WriteLine(title + ": " + table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                string line = "";
                foreach (DataColumn column in table.Columns)
                {
                    // The first column is preceded by two spaces and the rest by ", ", e.g. "
                    // ID=3, Name=x"; a DBNull cell prints as empty text.
                    line += (line.Length == 0 ? "  " : ", ") + column.ColumnName + "=" + row[column];
                }
                Console.WriteLine(line);
            }
        }
    }
}
