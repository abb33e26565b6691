using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarnoRen.Utils;
using Xunit;

// The tests share settings.xml and stations\ beside the program, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Departure.Tests
{
    /// <summary>
    /// Reaches the forms' private controls and handlers the way a tap would, and pumps the message
    /// loop until the program has done its work.
    /// </summary>
    static class TestSupport
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Any).SetValue(o, value);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Any).Invoke(o, args);
        }

        public static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>Starts from no settings.xml and no cached departures.</summary>
        public static void ClearProgramFiles()
        {
            File.Delete(Utilities.AppPath() + "\\settings.xml");
            Directory.CreateDirectory(Utilities.AppPath() + "\\stations");
            foreach (string f in Directory.GetFiles(Utilities.AppPath() + "\\stations"))
                File.Delete(f);
        }

        /// <summary>Writes a station into settings.xml through the program's StationSettings.</summary>
        public static void WriteStation(string internalName, string station, string stationID, string abbreviation)
        {
            StationSettings s = new StationSettings(internalName, new Settings());
            s.getSettings();
            s.Station = station;
            s.StationID = stationID;
            s.Abbreviation = abbreviation;
            s.saveSettings();
        }

        /// <summary>Answers the next message box with the given result; the timer stops once it
        /// has.</summary>
        public static System.Windows.Forms.Timer AnswerMessageBox(DialogResult result)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        timer.Stop();
                        f.DialogResult = result;
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
