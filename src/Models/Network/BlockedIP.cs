/*
 * Describes one blocked IP address with its two-letter country code and date, and resolves that
 * code to an English country name each time CountryName is read.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MelmeZo.Models.Network
{
    public class BlockedIP
    {
        /// <summary>
        /// gets full country name from country code
        /// https://stackoverflow.com/a/24917014
        /// https://stackoverflow.com/a/5585949
        /// https://docs.microsoft.com/en-us/dotnet/api/system.globalization.regioninfo.twolettersisoregionname?view=netframework-4.8
        /// https://stackoverflow.com/a/555844
        /// </summary>
        public string CountryName
        {
            get
            {
                // Builds a RegionInfo for every specific culture on each read, so the whole lookup
                // repeats on every call.
                var regions = CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures)
                                .Select(x => new RegionInfo(x.Name));

                // The comparison against CountryCode is case-sensitive, so "us" finds nothing; a
                // missing match yields "Unknown Country".
                var countryName = regions.FirstOrDefault(region => region.TwoLetterISORegionName == CountryCode)?.EnglishName ?? "Unknown Country";

                return countryName;
            }
        }

        public string IPAddress { get; set; } = "Unknown IP";
        public string CountryCode { get; set; } = "UN";
        public DateTime Date { get; set; } = DateTime.MinValue;
    }
}
