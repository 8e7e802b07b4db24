/*
 * A name-value pair for tracking requests; Build joins a list of them into a query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityUtilities
{
    public class TrackingParameter
    {
        public TrackingParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        /// <summary>
        /// "Name=Value&amp;Name=Value", values URL-escaped.
        /// </summary>
        public static string Build(List<TrackingParameter> parameters)
        {
            // Only values are escaped, and a null value becomes empty: ("q", "a b") gives q=a%20b,
            // and an empty list gives "".
            return string.Join("&", parameters.Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }
    }
}
