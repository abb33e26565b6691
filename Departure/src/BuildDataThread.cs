/*
 * Turns the HTML of a departure board page into departure rows and hands each one, along with
 * progress, completion and errors, to a form through BeginInvoke on the given control. RunProcess
 * marks the running thread as background and starts the parse. The number of known table header
 * cells picks one of three row patterns, and the text is cut down to the rows between the browse
 * rows. Each matched row is cleaned by the Clear helpers, tested by FilterData against the station
 * settings and given a target time. Every report goes through the same delegate with thirteen
 * arguments, and its three flags tell error, done and progress apart.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Departure.Webservice;
using GarnoRen.Utils;

namespace Departure
{
    class BuildDataThread
    {
        /// <summary>
        /// Control whose BeginInvoke queues every report onto the thread that owns it, so the
        /// worker never touches the form directly.
        /// </summary>
        private ContainerControl sender;
        /// <summary>
        /// Always called with thirteen arguments: eight strings (time, train, icon, direction,
        /// platform, delay text, target time, message), then flags for error, finished and
        /// progress, then the current and total row counts.
        /// </summary>
        private Delegate senderDelegate;
        /// <summary>
        /// Supplies the three filters, their on/off switches and the and/or mode read by
        /// FilterData.
        /// </summary>
        private StationSettings stationSettings;
        /// <summary>
        /// Raw page HTML. GetTrainsHTML trims it in place, so a second run on the same instance
        /// parses the already trimmed text.
        /// </summary>
        private string source = "";

        /// <summary>
        /// Only stores its arguments; no work starts until RunProcess is called.
        /// </summary>
        public BuildDataThread(ContainerControl sender, Delegate senderDelegate, string Source, StationSettings stationSettings)
        {
            this.sender = sender;
            this.senderDelegate = senderDelegate;
            this.source = Source;
            this.stationSettings = stationSettings;
        }

        /// <summary>
        /// Entry point for a worker thread. As a background thread it does not keep the application
        /// alive if the form closes before the parse ends.
        /// </summary>
        public void RunProcess()
        {
            Thread.CurrentThread.IsBackground = true;
            LocalRunProcess();
        }

        private void LocalRunProcess()
        {
            this.GetTrainsHTML();
        }

        private void GetTrainsHTML()
        {
            try
            {
                String strTime, strTrain, strIcon, strDirection, strPlatform, strLater, strTargetTime;
                // Header cells are matched without Singleline, so a th split over lines is not
                // counted. Rows use Singleline so that . can cross line breaks inside a row.
                const RegexOptions REGEX_OPTIONS_HEADER = RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
                const RegexOptions REGEX_OPTIONS_ITEMS = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant;
                int itemCount = 0;
                int itemMaxCount = 0;

                // Parse web page header
                if (source.IndexOf("Current departure time in") >= 0)
                {
                    // Parse web page items
                    Regex regexItemsHeader = new Regex(@"<th class=""(time|icon|train|route|platform|ris).*?>.+?</th>", REGEX_OPTIONS_HEADER);
                    // The count of th cells with a known class decides which columns the rows
                    // carry. 4 gives time, icon, train and direction, 5 adds platform, and 6 adds
                    // the delay column.
                    int headerCount = regexItemsHeader.Matches(source).Count;

                    Regex regexItemsDepartures;
                    if (headerCount == 4)
                    {
                        regexItemsDepartures = new Regex(@"<tr>.*?<td class=""time"".*?>(?<Time>.*?)</td>.*?" +
                            @"<td class=""train"".*?>.*?<img src=""(?<Icon>.*?)_24x24.gif.*?" +
                            @"<td class=""train"".*?>.*?<a href.*?>(?<Train>.*?)</a>.*?" +
                            @"<td class=""route"".*?>.*?<a.*?href.*?>(?<Direction>.*?)</a>.*?</td>", REGEX_OPTIONS_ITEMS);
                        // <td class="time">08:26</td><td class="train"><img src="/fahrplan/images/1_24x24.gif"  alt=" " /></td><td class="train"> <a href="?station=2268&boardType=dep&maxJourneys=50&start=yes&select=ICE+517&time=08%3A26&date=02.06.11&productsFilter=111100001100">ICE 517</a></td><td class="route">Mallorca</td>
                    }
                    else if (headerCount == 5)
                    {
                        regexItemsDepartures = new Regex(@"<tr>.*?<td class=""time"".*?>(?<Time>.*?)</td>.*?" +
                            @"<td class=""train"".*?>.*?<img src=""(?<Icon>.*?)_24x24.gif.*?" +
                            @"<td class=""train"".*?>.*?<a href.*?>(?<Train>.*?)</a>.*?" +
                            @"<td class=""route"".*?>.*?<a.*?href.*?>(?<Direction>.*?)</a>.*?</td>.*?" +
                            @"<td class=""platform"".*?>(?<Platform>.*?)<br />.*?</td>", REGEX_OPTIONS_ITEMS);
                        // <td class="time">08:26</td><td class="train"><img src="/fahrplan/images/1_24x24.gif"  alt=" " /></td><td class="train"> <a href="?station=2268&boardType=dep&maxJourneys=50&start=yes&select=ICE+517&time=08%3A26&date=02.06.11&productsFilter=111100001100">ICE 517</a></td><td class="route">Mallorca</td><td class="platform">C-2>2    <br /> </td>
                    }
                    else if (headerCount == 6)
                    {
                        regexItemsDepartures = new Regex(@"<tr>.*?<td class=""time"".*?>(?<Time>.*?)</td>.*?" +
                            @"<td class=""train"".*?>.*?<img src=""(?<Icon>.*?)_24x24.gif.*?" +
                            @"<td class=""train"".*?>.*?<a href.*?>(?<Train>.*?)</a>.*?" +
                            @"<td class=""route"".*?>.*?<a.*?href.*?>(?<Direction>.*?)</a>.*?</td>.*?" +
                            @"<td class=""platform"".*?>(?<Platform>.*?)<br />.*?</td>.*?" +
                            @"<td class=""ris"".*?>(?<Later>.*?)</td>", REGEX_OPTIONS_ITEMS);
                        // <td class="time">08:22</td><td class="train"><img src="/fahrplan/images/1_24x24.gif"  alt=" " /></td><td class="train"> <a href="?station=2268&boardType=dep&maxJourneys=50&start=yes&select=ICE+517&time=08%3A26&date=02.06.11&productsFilter=111100001100">ICE 517</a></td><td class="route">Mallorca</td><td class="platform">C-2>2    <br /> </td><td class="ris">approx. 4 minutes later<br /> on time </td></tr>
                    }
                    else
                    {
                        // Any other column count is an unknown layout, and the generic catch below
                        // reports it as an error.
                        throw new Exception("Source not valid.");
                    }

                    // Source trimmen, damit bei den Elementen nichts überflüssiges mitgeliefert wird.
                    source = Regex.Replace(source, @"^.*?<tr class=""browse"">", "", RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                    // The first replace (case-sensitive) drops everything up to and including the
                    // first browse row. This one drops the next browse row and everything after
                    // it, leaving only the departure rows between them. Without a browse row the
                    // text stays unchanged.
                    source = Regex.Replace(source, @"<tr class=""browse"">.*", "", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);

                    MatchCollection items = regexItemsDepartures.Matches(source);
                    if (items != null)
                    {
                        itemMaxCount = items.Count;
                    }

                    // Check if elements found
                    if (itemMaxCount > 0)
                    {
                        foreach (Match item in items)
                        {
                            itemCount++;
                            // Progress is reported before the row is cleaned or filtered, so it
                            // counts rows matched, not rows shown. For example, 12 matches report
                            // 1/12 through 12/12 even if the filter keeps only three.
                            sender.BeginInvoke(senderDelegate, "", "", "", "", "", "", "", "", false, false, true, itemCount, itemMaxCount);

                            // Daten bereinigen
                            strTime = ClearTime(Utilities.ClearText(item.Groups["Time"].Value)).Trim();
                            // ClearTrain removes every space, so 'ICE 517' arrives as 'ICE517'.
                            // Entries in the trains filter must be written the same way to match.
                            strTrain = ClearTrain(Utilities.ClearText(item.Groups["Train"].Value)).Trim();
                            strIcon = ClearIcon(item.Groups["Icon"].Value);
                            strDirection = Utilities.ClearText(item.Groups["Direction"].Value).Trim();
                            // Groups counts the whole match plus each named group, so every
                            // pattern here has at least five and both tests pass. A group name the
                            // pattern lacks, such as Later in the four- or five-column pattern,
                            // reads as an empty string.
                            if (item.Groups.Count >= 4)
                            {
                                strPlatform = ClearPlatform(Utilities.ClearText(item.Groups["Platform"].Value)).Trim();
                            }
                            else
                            {
                                strPlatform = "";
                            }
                            if (item.Groups.Count >= 5)
                            {
                                strLater = ClearLater(Utilities.ClearText(item.Groups["Later"].Value)).Trim();
                            }
                            else
                            {
                                strLater = "";
                            }

                            // Filtern
                            if (FilterData(strTrain, strDirection, strPlatform))
                            {
                                #region Bestimmung der Zielzeit

                                // Builds today's date with the hour and minute from strTime, so
                                // '08:26' gives 08:26:00 today. A time without a colon or with
                                // non-digits throws here. The generic catch then reports an error,
                                // and rows not yet sent are never shown.
                                DateTime departureTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, int.Parse(strTime.Split(':')[0]), int.Parse(strTime.Split(':')[1]), 0);
                                // A time more than two minutes in the past is taken as tomorrow's.
                                // At 23:50 a row for 00:10 becomes 00:10 on the next day, while a
                                // train due at 23:49 stays today.
                                if (departureTime < DateTime.Now.AddMinutes(-2))
                                {
                                    departureTime = departureTime.AddDays(1);
                                }
                                // The target time travels as a string holding the UTC file time
                                // (100-nanosecond ticks since 1601), which long.Parse turns back
                                // into a number.
                                strTargetTime = departureTime.ToFileTimeUtc().ToString();
                                
                                #endregion

                                // Daten auf Form darstellen
                                sender.BeginInvoke(senderDelegate, strTime, strTrain, strIcon, strDirection, strPlatform, strLater, strTargetTime, "", false, false, false, 0, 0);
                            }
                        }
                    }
                    else
                    {
                        throw new ExceptionHandling.NoDeparturesException("No departures found (Items).");
                    }
                }
                else
                {
                    throw new ExceptionHandling.NoDeparturesException("No departures found (Current).");
                }

                // Die Liste erfolgreich bearbeitet
                sender.BeginInvoke(senderDelegate, "", "", "", "", "", "", "", "", false, true, false, 0, 0);
            }
            catch (ExceptionHandling.NoDeparturesException ex)
            {
                // The error flag is true and the message travels in the eighth string. A control
                // disposed with its closed form takes no report; BeginInvoke would throw.
                if (!sender.IsDisposed)
                {
                    sender.BeginInvoke(senderDelegate, "", "", "", "", "", "", "", ex.Message, true, false, false, 0, 0);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an unknown column layout, an unparsable time or an
                // invalid directions pattern, is reported the same way with its message.
                if (!sender.IsDisposed)
                {
                    sender.BeginInvoke(senderDelegate, "", "", "", "", "", "", "", ex.Message, true, false, false, 0, 0);
                }
            }
        }

        /// <summary>
        /// Filtert die gefundenen Züge nach den in den Einstellungen angegebenen Kriterien.
        /// </summary>
        private bool FilterData(String Train, String Direction, String Platform)
        {
            #region Initialisierung und Filter anwenden
            
            List<string> textParts;
            const RegexOptions REGEX_OPTIONS = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
            
            Regex regEx;
            bool isTrain = false;
            bool isDirection = false;
            bool isPlatform = false;

            // Trains filter
            if (stationSettings.UseTrainsFilter)
            {
                // Train entries are split on ';' and compared whole and case-insensitively. An
                // empty entry from a trailing ';' matches only an empty train.
                textParts = new List<string>(stationSettings.TrainsFilter.Split(';'));
                foreach (string part in textParts)
                {
                    if (Train.ToLower() == part.ToLower())
                    {
                        isTrain = true;
                    }
                }
            }

            // Directions filter
            if (stationSettings.UseDirectionsFilter)
            {
                // Directions entries become a regex alternation matched anywhere in the direction,
                // so 'Mallorca;Ber' matches 'Berlin'. Entries are regex syntax. An empty entry
                // makes the pattern match every direction, and an invalid pattern throws.
                regEx = new Regex(stationSettings.DirectionsFilter.Replace(";", "|"), REGEX_OPTIONS);
                if (regEx.Match(Direction).Success)
                {
                    isDirection = true;
                }
            }

            // Platforms filter
            if (stationSettings.UsePlatformsFilter)
            {
                // Platforms are compared like trains: whole entry and case-insensitive, after
                // ClearPlatform has removed tags and 'Platf.'.
                textParts = new List<string>(stationSettings.PlatformsFilter.Split(';'));
                foreach (string part in textParts)
                {
                    if (Platform.ToLower() == part.ToLower())
                    {
                        isPlatform = true;
                    }
                }
            }

            // And Filter anwenden?
            if (stationSettings.UseAndFilter)
            {
                // The branches are tested in this order. With no filter enabled every row passes,
                // as in "or" mode.
                if (stationSettings.UseTrainsFilter && !stationSettings.UseDirectionsFilter && !stationSettings.UsePlatformsFilter)
                {
                    // Trains
                    return isTrain;
                }
                else if (stationSettings.UseTrainsFilter && stationSettings.UseDirectionsFilter && !stationSettings.UsePlatformsFilter)
                {
                    // Trains+Directions
                    if (isTrain)
                    {
                        return isDirection;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (stationSettings.UseTrainsFilter && stationSettings.UseDirectionsFilter && stationSettings.UsePlatformsFilter)
                {
                    // Trains+Directions+Plaforms
                    if (isTrain && isDirection)
                    {
                        // With all three filters on, a row passes only if train, direction and
                        // platform all match. For example, train 'ICE517' on platform '3' fails
                        // when the platforms filter holds only '2'.
                        return isPlatform;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (stationSettings.UseTrainsFilter && !stationSettings.UseDirectionsFilter && stationSettings.UsePlatformsFilter)
                {
                    // Trains+Platforms
                    if (isTrain)
                    {
                        return isPlatform;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (!stationSettings.UseTrainsFilter && !stationSettings.UseDirectionsFilter && stationSettings.UsePlatformsFilter)
                {
                    // Platforms
                    return isPlatform;
                }
                else if (!stationSettings.UseTrainsFilter && stationSettings.UseDirectionsFilter && stationSettings.UsePlatformsFilter)
                {
                    // Directions+Platforms
                    if (isDirection)
                    {
                        return isPlatform;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (stationSettings.UseDirectionsFilter)
                {
                    // Directions
                    return isDirection;
                }
                else
                {
                    // No filter
                    return true;
                }
            }
            else // Or filter
            {
                // A flag stays false when its filter is off, so this returns true when any enabled
                // filter matched. For example, with trains and platforms on and only the platform
                // matching, the row passes.
                if (stationSettings.UseTrainsFilter || stationSettings.UseDirectionsFilter || stationSettings.UsePlatformsFilter)
                {
                    if (!isTrain && !isDirection)
                    {
                        return isPlatform;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            #endregion
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearLater(String input)
        {
            const RegexOptions REGEX_OPTIONS = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            // Strips tags, then the 'on time' text, every hyphen and 'n.a.'. For a cell like the
            // sample, 'approx. 4 minutes later<br /> on time ' becomes 'approx. 4 minutes later on
            // time ' and then 'approx. 4 minutes later  '.
            input = Regex.Replace(input, "<.*?>", "", REGEX_OPTIONS);
            input = input.Replace("on time", "");
            input = input.Replace("-", "");
            input = input.Replace("n.a.", "");

            // Input of length zero or one, such as an emptied cell, is returned as is. Longer text
            // is reduced to the 'approx. … minute … later' phrase, so the trace above yields
            // 'approx. 4 minutes later'.
            if (input.Length > 1)
            {
                Regex regex = new Regex(@".*?(?<Later>approx..*?minute.*?later)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                Match match = regex.Match(input);
                if (match.Groups.Count > 0)
                {
                    input = match.Groups["Later"].Value;
                }
            }

            return input;
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearPlatform(String input)
        {
            // Removes tags and the 'Platf.' label, leaving the platform text; the caller trims the
            // surrounding spaces.
            input = Regex.Replace(input, "<.*?>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            input = input.Replace("Platf.", "");
            return input;
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearTime(String input)
        {
            // With spaces removed, the value splits on ':' into bare hour and minute digits for
            // int.Parse in GetTrainsHTML.
            input = input.Replace(" ", "");
            return input;
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearDirection(String input)
        {
            // Removes angle brackets only; the rest of the text is left as it is.
            input = input.Replace("<", "");
            input = input.Replace(">", "");
            return input;
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearTrain(String input)
        {
            // Strips an S or U prefix followed by four or five spaces, then every remaining space.
            // 'S    1' becomes '1' and 'ICE 517' becomes 'ICE517'.
            input = input.Replace("S     ", "");
            input = input.Replace("S    ", "");
            input = input.Replace("U     ", "");
            input = input.Replace("U    ", "");
            input = input.Replace(" ", "");
            return input;
        }

        /// <summary>
        /// Bereinigt den Ursprungs-Text, so daß nur der 'Eigentliche Text' übrig bleibt.
        /// </summary>
        private String ClearIcon(String input)
        {
            // Keeps the text after the last '/'. The Icon group stops before '_24x24.gif', so
            // '/fahrplan/images/1' gives '1'. With no '/', LastIndexOf returns -1 and nothing is
            // removed.
            input = input.Remove(0, input.LastIndexOf("/") + 1);
            return input;
        }
    }
}
