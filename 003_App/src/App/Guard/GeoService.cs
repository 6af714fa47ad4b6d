using System;
using System.Globalization;
using System.Threading.Tasks;

namespace App.Guard
{
    /// <summary>Where this computer is set to be: its region, and its time zone as the detail.</summary>
    internal static class GeoService
    {
        internal static Task<(string location, string detail)> LocateAsync()
        {
            return Task.Run(() =>
            {
                string location;
                try { location = RegionInfo.CurrentRegion.EnglishName; } catch { location = null; }
                return (location, TimeZoneInfo.Local.Id);
            });
        }
    }
}
