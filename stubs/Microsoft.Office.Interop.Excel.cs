// Stands in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel); there is no
// Excel here. Only what GoodsI.GetExcelSheetNames uses: Workbooks.Open reads the sheet names of an
// .xlsx file from its xl/workbook.xml, or of an Excel 97-2003 .xls file from the BOUNDSHEET records
// of its Workbook stream; any other file is refused.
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
                foreach (string name in XlsSheetNames(File.ReadAllBytes(Filename)))
                {
                    wb.Worksheets.Add(new Worksheet(name));
                }
            }
            return wb;
        }

        /// <summary>
        /// The worksheet names of a BIFF8 workbook: the file is a compound document whose
        /// "Workbook" stream holds a BOUNDSHEET record (0x0085) for each sheet.
        /// </summary>
        private static List<string> XlsSheetNames(byte[] file)
        {
            if (file.Length < 512 || BitConverter.ToUInt64(file, 0) != 0xE11AB1A1E011CFD0)
            {
                throw new NotSupportedException("Not an Excel workbook (.xls or .xlsx).");
            }
            if (BitConverter.ToInt32(file, 0x48) != 0)
            {
                throw new NotSupportedException("Workbook file too large.");
            }
            int size = 1 << BitConverter.ToUInt16(file, 0x1E);
            // The sector allocation table, from the sectors the header lists.
            List<int> fat = new List<int>();
            for (int i = 0; i < BitConverter.ToInt32(file, 0x2C); i++)
            {
                int sector = BitConverter.ToInt32(file, 0x4C + 4 * i);
                for (int k = 0; k < size; k += 4) fat.Add(BitConverter.ToInt32(file, size + sector * size + k));
            }
            byte[] dir = Chain(file, fat, BitConverter.ToInt32(file, 0x30), size, size);
            byte[] book = null;
            for (int e = 0; e < dir.Length; e += 128)
            {
                string name = System.Text.Encoding.Unicode.GetString(dir, e, Math.Max(0, BitConverter.ToUInt16(dir, e + 0x40) - 2));
                if (name == "Workbook")
                {
                    int start = BitConverter.ToInt32(dir, e + 0x74), length = BitConverter.ToInt32(dir, e + 0x78);
                    if (length < BitConverter.ToInt32(file, 0x38))
                    {
                        // A small stream lies in 64-byte sectors of the root entry's stream.
                        byte[] mini = Chain(file, fat, BitConverter.ToInt32(dir, 0x74), size, size);
                        byte[] miniFat = Chain(file, fat, BitConverter.ToInt32(file, 0x3C), size, size);
                        List<int> table = new List<int>();
                        for (int k = 0; k < miniFat.Length; k += 4) table.Add(BitConverter.ToInt32(miniFat, k));
                        book = Chain(mini, table, start, 64, 0);
                    }
                    else
                    {
                        book = Chain(file, fat, start, size, size);
                    }
                    Array.Resize(ref book, length);
                }
            }
            if (book == null)
            {
                throw new NotSupportedException("Not an Excel 97-2003 workbook: no Workbook stream.");
            }
            List<string> names = new List<string>();
            for (int r = 0; r + 4 <= book.Length; r += 4 + BitConverter.ToUInt16(book, r + 2))
            {
                // BOUNDSHEET: stream position (4), visibility (1), sheet type (1, 0 a worksheet),
                // name length (1), 1 for UTF-16 or 0 for one byte a character (1), the name.
                if (BitConverter.ToUInt16(book, r) == 0x0085 && book[r + 9] == 0)
                {
                    int n = book[r + 10];
                    names.Add(book[r + 11] == 1 ? System.Text.Encoding.Unicode.GetString(book, r + 12, 2 * n)
                        : System.Text.Encoding.GetEncoding(28591).GetString(book, r + 12, n));
                }
            }
            return names;
        }

        /// <summary>
        /// The bytes of a chain of sectors, each sector's successor given by the table.
        /// </summary>
        private static byte[] Chain(byte[] source, List<int> table, int sector, int size, int offset)
        {
            MemoryStream ms = new MemoryStream();
            for (int n = 0; sector >= 0 && sector < table.Count && n < table.Count; n++, sector = table[sector])
            {
                ms.Write(source, offset + sector * size, size);
            }
            return ms.ToArray();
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
