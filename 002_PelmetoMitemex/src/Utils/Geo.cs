using System;

namespace Pelmeto.Mitemex.Utils
{
    public class Geo
    {
        /// <summary>
        /// Great-circle distance between two points: unit 'K' gives kilometres, 'N' nautical
        /// miles, anything else statute miles.
        /// </summary>
        public double Distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double theta = lon1 - lon2;
            double dist = Math.Sin(Radians(lat1)) * Math.Sin(Radians(lat2)) + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Cos(Radians(theta));
            dist = Math.Acos(Math.Min(1, Math.Max(-1, dist))) * 180 / Math.PI * 60 * 1.1515;
            if (unit == 'K')
                return dist * 1.609344;
            if (unit == 'N')
                return dist * 0.8684;
            return dist;
        }

        static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
