using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.torrimex.util
{
    /// <summary>
    /// The Japanese eras (gengo) of the runtime: the four built-in ones and the extra eras that the
    /// engine's settings add.
    /// </summary>
    public class UtilDateJpn
    {
        /// <summary>One era: its name, its short name and the day it begins.</summary>
        public class Gengo
        {
            public String Name { get; set; }
            public String ShortName { get; set; }
            public DateTime Start { get; set; }
        }

        private static readonly UtilDateJpn _instance = new UtilDateJpn();
        private readonly List<Gengo> _gengos = new List<Gengo>
        {
            new Gengo { Name = "Meiji", ShortName = "M", Start = new DateTime(1868, 9, 8) },
            new Gengo { Name = "Taisho", ShortName = "T", Start = new DateTime(1912, 7, 30) },
            new Gengo { Name = "Showa", ShortName = "S", Start = new DateTime(1926, 12, 25) },
            new Gengo { Name = "Heisei", ShortName = "H", Start = new DateTime(1989, 1, 8) },
        };

        private UtilDateJpn()
        {
        }

        public static UtilDateJpn getInstance()
        {
            return _instance;
        }

        /// <summary>The eras, oldest first.</summary>
        public IList<Gengo> Gengos
        {
            get { return _gengos.AsReadOnly(); }
        }

        /// <summary>
        /// Adds eras given as "name,short name,yyyy/mm/dd" entries separated by ';'. An entry that
        /// does not have the three parts, or whose date does not parse, is skipped.
        /// </summary>
        public void addExtraGengo(String extraGengo)
        {
            foreach (String entry in StrUtil.tokenize(extraGengo, ";"))
            {
                String[] parts = entry.Split(',');
                DateTime start;
                if (parts.Length != 3 ||
                    !DateTime.TryParseExact(parts[2].Trim(), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                    continue;
                _gengos.Add(new Gengo { Name = parts[0].Trim(), ShortName = parts[1].Trim(), Start = start });
            }
            _gengos.Sort((a, b) => a.Start.CompareTo(b.Start));
        }
    }
}
