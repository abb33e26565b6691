using GarnoRen.Utils;
using System.Windows.Forms;

namespace Departure
{
    /// <summary>
    /// One station entry, stored as its own section named by InternalName in settings.xml beside
    /// the application. The Settings instance is handed in and may be shared with other entries.
    /// </summary>
    public class StationSettings
    {
        #region Properties

        private Settings settings;

        string internalName;
        /// <summary>
        /// (String) Der Name unter dem die Konfiguration im XML File zu liegen kommt und unter dem die Konfiguration angesprochen wird.
        /// </summary>
        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }

        string transfers;
        /// <summary>
        /// (String[12]) In diesem String wird mit 12 Nullen abgespeichert, welche Station dargestellt werden sollen.
        /// </summary>
        public string Transfers
        {
            get { return transfers; }
            set { transfers = value; }
        }

        string transfersSelected;
        /// <summary>
        /// (String[12]) In diesem String wird mit 12 Nullen abgespeichert, welche Station dargestellt werden sollen.
        /// </summary>
        public string TransfersSelected
        {
            get { return transfersSelected; }
            set { transfersSelected = value; }
        }

        string station;
        /// <summary>
        /// (String) Der Name der Haltestelle, wie er als Mouseover-Text ausgegeben wird.
        /// </summary>
        public string Station
        {
            get { return station; }
            set { station = value; }
        }


        string stationID;
        /// <summary>
        /// (String) Die ID der Haltestelle, die mit DB kompatibel ist. Diese wird aus der
        /// DB-Liste geholt und dann abgespeichert.
        /// </summary>
        public string StationID
        {
            get { return stationID; }
            set { stationID = value; }
        }	

        string abbreviation;
        /// <summary>
        /// (String) Die Bezeichnung, wie sie auf dem Button angezeigt wird. Bei Transfers sollten 5 Zeichen nicht überschritten werden, bei Favoriten 12 Zeichen.
        /// </summary>
        public string Abbreviation
        {
            get { return abbreviation; }
            set { abbreviation = value; }
        }	

        bool useTrainsFilter;
        /// <summary>
        /// (bool) Ob der Zugfilter angewendet werden soll.
        /// </summary>
        public bool UseTrainsFilter
        {
            get { return useTrainsFilter; }
            set { useTrainsFilter = value; }
        }

        string trainsFilter;
        /// <summary>
        /// (string) Der String, der angewendet werden soll.
        /// </summary>
        public string TrainsFilter
        {
            get { return trainsFilter; }
            set { trainsFilter = value; }
        }

        bool useDirectionsFilter;
        /// <summary>
        /// (bool) Ob der Richtungsfilter angewendet werden soll.
        /// </summary>
        public bool UseDirectionsFilter
        {
            get { return useDirectionsFilter; }
            set { useDirectionsFilter = value; }
        }

        string directionsFilter;
        /// <summary>
        /// (string) Der String, der angewendet werden soll.
        /// </summary>
        public string DirectionsFilter
        {
            get { return directionsFilter; }
            set { directionsFilter = value; }
        }

        bool usePlatformsFilter;
        /// <summary>
        /// (bool) Ob der Bahnsteigfilter angewendet werden soll.
        /// </summary>
        public bool UsePlatformsFilter
        {
            get { return usePlatformsFilter; }
            set { usePlatformsFilter = value; }
        }

        string platformsFilter;
        /// <summary>
        /// (string) Der String, der angewendet werden soll.
        /// </summary>
        public string PlatformsFilter
        {
            get { return platformsFilter; }
            set { platformsFilter = value; }
        }

        bool useAndFilter;
        /// <summary>
        /// TRUE = AND, FALSE = OR
        /// </summary>
        public bool UseAndFilter
        {
            get { return useAndFilter; }
            set { useAndFilter = value; }
        }

        bool useShowPlatform;
        public bool UseShowPlatform
        {
            get { return useShowPlatform; }
            set { useShowPlatform = value; }
        }        
        
        #endregion

        #region Methods

        /// <summary>
        /// Loads nothing; getSettings must run before the properties hold stored values.
        /// </summary>
        public StationSettings(string internalName, Settings settings)
        {
            this.internalName = internalName;
            this.settings = settings;
        }

        public void getSettings()
        {
            // Filename is set again before every read, write and removal. This entry therefore
            // always targets settings.xml, whatever file the shared instance last pointed at.
            settings.Filename = Utilities.AppPath() + "\\settings.xml";

            // Key names must stay identical to those in saveSettings, including the lower-case
            // "use..." keys. Otherwise stored values are no longer found and the defaults below
            // take over.
            station = settings.ReadString(internalName, "Station", "");
            stationID = settings.ReadString(internalName, "StationID", "");
            abbreviation = settings.ReadString(internalName, "Abbreviation", "");
            // A missing entry yields twelve zero characters, so code reading single positions of
            // these strings gets a full-length value even for a new station.
            transfers = settings.ReadString(internalName, "Transfers", "000000000000");
            transfersSelected = settings.ReadString(internalName, "TransfersSelected", "000000000000");
            useTrainsFilter = settings.ReadBool(internalName, "useTrainsFilter", false);
            TrainsFilter = settings.ReadString(internalName, "TrainsFilter", "");
            useDirectionsFilter = settings.ReadBool(internalName, "useDirectionsFilter", false);
            directionsFilter = settings.ReadString(internalName, "DirectionsFilter", "");
            usePlatformsFilter = settings.ReadBool(internalName, "usePlatformsFilter", false);
            platformsFilter = settings.ReadString(internalName, "PlatformsFilter", "");
            useAndFilter = settings.ReadBool(internalName, "useAndFilter", false);
            // Unlike the other flags, showing the platform defaults to on.
            useShowPlatform = settings.ReadBool(internalName, "useShowPlatform", true);
        }

        public void saveSettings()
        {
            settings.Filename = Utilities.AppPath() + "\\settings.xml";

            settings.WriteString(internalName, "Station", station);
            settings.WriteString(internalName, "StationID", stationID);
            settings.WriteString(internalName, "Abbreviation", abbreviation);
            settings.WriteString(internalName, "Transfers", transfers);
            settings.WriteString(internalName, "TransfersSelected", transfersSelected);
            settings.WriteBool(internalName, "useTrainsFilter", useTrainsFilter);
            settings.WriteString(internalName, "TrainsFilter", trainsFilter);
            settings.WriteBool(internalName, "useDirectionsFilter", useDirectionsFilter);
            settings.WriteString(internalName, "DirectionsFilter", directionsFilter);
            settings.WriteBool(internalName, "usePlatformsFilter", usePlatformsFilter);
            settings.WriteString(internalName, "PlatformsFilter", platformsFilter);
            settings.WriteBool(internalName, "useAndFilter", useAndFilter);
            settings.WriteBool(internalName, "useShowPlatform", useShowPlatform);

            settings.Save();
        }

        /// <summary>
        /// Drops the whole section for this station and saves at once. The object keeps its field
        /// values, so a later saveSettings writes the section again.
        /// </summary>
        public void removeSettings()
        {
            settings.Filename = Utilities.AppPath() + "\\settings.xml";
            settings.RemoveSection(internalName);
            settings.Save();
        }

        #endregion
    }
}
