// Stand-in for the two servers the program can't reach here: the departure board page of the
// mobile timetable site and the program's own SOAP web service. This file holds the timetable
// (read from timetable.txt), the station search and the departures computed for a given time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DepartureServer
{
    public class Station
    {
        public string Id;
        public string Name;
    }

    public class Line
    {
        public string StationId;
        public int Product;       // 0 ICE, 1 EC/IC, 2 IR, 3 RE/RB, 4 S-Bahn, 5 Bus, 6 Boat, 7 U-Bahn, 8 Tram
        public string Train;
        public string Direction;
        public string Platform;   // "" for none
        public int First;         // minutes after midnight
        public int Interval;      // minutes
        public int Delay;         // minutes, 0 for on time
    }

    public class Departure
    {
        public DateTime Time;     // scheduled, local time
        public Line Line;
        public string Icon { get { return Timetable.Icons[Line.Product]; } }
        /// <summary>"" when on time, else "approx. N minutes later" (the form the program parses).</summary>
        public string Later { get { return Line.Delay > 0 ? "approx. " + Line.Delay + " minutes later" : ""; } }
    }

    public class Timetable
    {
        public static readonly string[] Icons = { "ice", "ec_ic", "ir", "re", "sbahn", "bus", "faehre", "ubahn", "tram" };

        public readonly List<Station> Stations = new List<Station>();
        public readonly List<Line> Lines = new List<Line>();

        public static Timetable Load(string path)
        {
            var t = new Timetable();
            int n = 0;
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                n++;
                string s = raw.Trim();
                if (s.Length == 0 || s.StartsWith("#")) continue;
                string[] f = s.Split('|').Select(x => x.Trim()).ToArray();
                if (f[0] == "station" && f.Length == 3)
                    t.Stations.Add(new Station { Id = f[1], Name = f[2] });
                else if (f[0] == "line" && f.Length == 9)
                {
                    DateTime first = DateTime.ParseExact(f[6], "HH:mm", CultureInfo.InvariantCulture);
                    t.Lines.Add(new Line
                    {
                        StationId = f[1],
                        Product = int.Parse(f[2], CultureInfo.InvariantCulture),
                        Train = f[3],
                        Direction = f[4],
                        Platform = f[5] == "-" ? "" : f[5],
                        First = first.Hour * 60 + first.Minute,
                        Interval = int.Parse(f[7], CultureInfo.InvariantCulture),
                        Delay = f[8] == "none" ? 0 : int.Parse(f[8], CultureInfo.InvariantCulture),
                    });
                    Line l = t.Lines[t.Lines.Count - 1];
                    if (l.Product < 0 || l.Product > 8 || l.Interval <= 0)
                        throw new FormatException(path + ":" + n + ": bad product or interval");
                }
                else
                    throw new FormatException(path + ":" + n + ": not a station or line record");
            }
            return t;
        }

        /// <summary>
        /// Stations for a board input or search text: "NAME#ID" or an exact id gives that station;
        /// else an exact name (ignoring case) wins; else every station whose name contains each
        /// word of the input, ignoring case.
        /// </summary>
        public List<Station> Find(string input)
        {
            var none = new List<Station>();
            if (input == null || input.Trim().Length == 0) return none;
            input = input.Trim();
            int hash = input.LastIndexOf('#');
            if (hash >= 0)
            {
                Station byId = Stations.FirstOrDefault(s => s.Id == input.Substring(hash + 1).Trim());
                if (byId != null) return new List<Station> { byId };
                input = input.Substring(0, hash).Trim();
                if (input.Length == 0) return none;
            }
            Station st = Stations.FirstOrDefault(s => s.Id == input)
                ?? Stations.FirstOrDefault(s => string.Equals(s.Name, input, StringComparison.OrdinalIgnoreCase));
            if (st != null) return new List<Station> { st };
            string[] words = input.ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return Stations.Where(s => words.All(w => s.Name.ToLowerInvariant().Contains(w))).ToList();
        }

        /// <summary>
        /// Departures of a station scheduled from now (to the minute) for the given number of
        /// minutes, at most max, in time order. products[n] selects product n; null or all false
        /// means every product.
        /// </summary>
        public List<Departure> Departures(Station station, bool[] products, DateTime now, int minutes = 90, int max = 20)
        {
            bool all = products == null || !products.Any(p => p);
            // Unspecified kind, as BuildDataThread builds its times, so Full_DateTime means the same on both paths.
            DateTime start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            var list = new List<Departure>();
            for (int i = 0; i <= minutes; i++)
            {
                DateTime t = start.AddMinutes(i);
                int minuteOfDay = t.Hour * 60 + t.Minute;
                foreach (Line l in Lines)
                {
                    if (l.StationId != station.Id) continue;
                    if (!all && !(l.Product < products.Length && products[l.Product])) continue;
                    if (((minuteOfDay - l.First) % l.Interval + l.Interval) % l.Interval == 0)
                        list.Add(new Departure { Time = t, Line = l });
                }
            }
            return list.OrderBy(d => d.Time).ThenBy(d => d.Line.Product).Take(max).ToList();
        }

        /// <summary>The program's filter (BuildDataThread.FilterData), with the same branches.</summary>
        public static bool Filter(string train, string direction, string platform,
            bool useTrains, string trains, bool useDirections, string directions,
            bool usePlatforms, string platforms, bool useAnd)
        {
            bool isTrain = useTrains && (trains ?? "").Split(';').Any(p => train.ToLower() == p.ToLower());
            bool isDirection = useDirections && new Regex((directions ?? "").Replace(";", "|"),
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant).Match(direction).Success;
            bool isPlatform = usePlatforms && (platforms ?? "").Split(';').Any(p => platform.ToLower() == p.ToLower());

            if (useAnd)
            {
                if (useTrains && !useDirections && !usePlatforms) return isTrain;
                if (useTrains && useDirections && !usePlatforms) return isTrain && isDirection;
                if (useTrains && useDirections && usePlatforms) return isTrain && isDirection && isPlatform;
                if (useTrains && !useDirections && usePlatforms) return isTrain && isPlatform;
                if (!useTrains && !useDirections && usePlatforms) return isPlatform;
                if (!useTrains && useDirections && usePlatforms) return isDirection && isPlatform;
                if (useDirections) return isDirection;
                return true;
            }
            if (useTrains || useDirections || usePlatforms)
                return isTrain || isDirection || isPlatform;
            return true;
        }
    }
}
