/*
 * Checks the XML that SectionalTableBuilder builds: seventeen Table elements, each found by its
 * series attribute, with a title from the resource named after the series key and a known row
 * count.
 */
using System.Linq;
using System.Xml;
using SectionalXml;
using Xunit;

namespace Tests
{
    public class SectionalXmlTests
    {
        [Fact]
        public void BuildGivesEveryTableWithItsSeriesTitleAndRows()
        {
            XmlDocument document = new SectionalTableBuilder().Build();

            var tables = document.DocumentElement.ChildNodes.Cast<XmlElement>().ToList();
            Assert.Equal(17, tables.Count);
            Assert.All(tables, t => Assert.Equal("Table", t.Name));

            var expected = new (string series, string key, int rows)[]
            {
                ("HEA", "HEA", 24), ("HEB", "HEB", 24), ("HEM", "HEM", 24), ("1/2 IPE", "halfIPE", 15),
                ("1/2 IPEo", "halfIPEo", 14), ("1/2 HEA", "halfHEA", 20), ("1/2 HEB", "halfHEB", 20),
                ("1/2 HEM", "halfHEM", 20), ("U", "U", 24), ("T", "T", 10), ("Z", "Z", 9), ("GL", "GL", 44),
                ("UGL", "UGL", 44), ("HK", "HK", 87), ("wHQ", "wHQ", 88), ("kHQ", "kHQ", 89), ("wHR", "wHR", 94),
            };
            foreach (var (series, key, rows) in expected)
            {
                XmlElement table = tables.Single(t => t.GetAttribute("series") == series);
                // Series "1/2 IPE", for example, takes its title from strSectional_halfIPE.
                string title = FenviVan.MelvaTix.ResourceHelper.GetString("strSectional_" + key);
                // The title must not be empty, because GetAttribute gives an empty string for a
                // missing attribute, which would otherwise match.
                Assert.NotEqual("", title);
                Assert.Equal(title, table.GetAttribute("title"));
                // Each child node of a table counts as one row.
                Assert.Equal(rows, table.ChildNodes.Count);
            }
        }
    }
}
