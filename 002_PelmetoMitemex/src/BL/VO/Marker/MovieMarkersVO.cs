/*
 * Holds a marker database reference from a MovieMarkersSO: the constructor copies the integer
 * timestamp and prefixes the database path with GeneralConstants.FilesPrefix, and Filename reduces
 * that path to its last segment.
 */
using System;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Utils;

namespace Pelmeto.Mitemex.BL.VO.Marker
{
    public class MovieMarkersVO
    {
        public MovieMarkersVO()
        {
        }

        public MovieMarkersVO(MovieMarkersSO soObject)
        {
            Timestamp = soObject.timestamp;
            Database = GeneralConstants.FilesPrefix + soObject.database;
        }

        public int Timestamp { get; set; }

        public DateTime TimestampDateTime
        {
            get
            {
                // Conversion is delegated to DateTimeExtension with the current local time as
                // first argument, and is recomputed on each read.
                return DateTimeExtension.GetDateTimeForUnixTimestamp(DateTime.Now, Timestamp);
            }
        }

        public string Database { get; set; }

        public string Filename
        {
            get
            {
                // Null or empty gives "". Text without '/' that contains ".zip" is returned whole;
                // otherwise the part after the last '/' is used, so "x/y/m.zip" gives "m.zip".
                if (string.IsNullOrEmpty(Database))
                {
                    return "";
                }
                if (!Database.Contains("/") && Database.Contains(".zip"))
                {
                    return Database;
                }
                var parts = Database.Split('/');
                return parts[parts.Length - 1];
            }
        }
    }
}
