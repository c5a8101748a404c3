// Stands in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel); there is no
// Excel here. Only what GoodsI.GetExcelSheetNames uses: Workbooks.Open reads the sheet names of an
// .xlsx file from its xl/workbook.xml; any other file is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks
        {
            get { return new Workbooks(); }
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Every argument but Filename is ignored here, unlike Excel, which applies ReadOnly,
        /// Password and the other options.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook wb = new Workbook();
            if (Filename.ToLower().EndsWith(".xlsx"))
            {
                using (ZipArchive zip = new ZipArchive(File.OpenRead(Filename), ZipArchiveMode.Read))
                using (Stream stream = zip.GetEntry("xl/workbook.xml").Open())
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(stream);
                    foreach (XmlElement sheet in doc.GetElementsByTagName("sheet"))
                    {
                        wb.Worksheets.Add(new Worksheet(sheet.GetAttribute("name")));
                    }
                }
            }
            else
            {
                throw new NotSupportedException("Only .xlsx workbooks are read here.");
            }
            return wb;
        }
    }

    public class Workbook
    {
        private Sheets worksheets = new Sheets();

        public Sheets Worksheets
        {
            get { return worksheets; }
        }
    }

    /// <summary>
    /// Excel sheet collections are 1-based.
    /// </summary>
    public class Sheets
    {
        private List<Worksheet> list = new List<Worksheet>();

        internal void Add(Worksheet ws)
        {
            list.Add(ws);
        }

        public int Count
        {
            get { return list.Count; }
        }

        public object this[object Index]
        {
            // Only an integer index works here. Excel also accepts a sheet name, which this cast
            // turns into an InvalidCastException.
            get { return list[(int)Index - 1]; }
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
