// Stands in for Microsoft.Reporting.WinForms (the ReportViewer LocalReport), which is not available
// here, and neither are the .rdlc layouts. LocalReport.Render("Image", ...) lays out the report name,
// the parameters and the data source rows as plain text lines, and writes each page as an EMF into a
// stream that createStream returns. The text is stored as filled glyph outlines (EMR_POLYGON16
// records), because libgdiplus plays back the path and polygon records of an EMF but not its text or
// bitmaps.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public class Warning
    {
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new StringCollection();
            Values.Add(value);
        }

        public string Name { get; set; }

        public StringCollection Values { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class LocalReport : IDisposable
    {
        // Page units are 0.1 mm: the text is 3 mm high and the lines are 4 mm apart.
        private const float FontSize = 30f;
        private const float LineHeight = 40f;

        private List<ReportParameter> parameters = new List<ReportParameter>();
        private ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        /// <summary>
        /// Raised by every Render with the lines it lays out, so a caller can see what reaches
        /// the pages.
        /// </summary>
        public static event Action<string[]> Rendered;

        public string ReportEmbeddedResource { get; set; }

        public bool EnableExternalImages { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            this.parameters.AddRange(parameters);
        }

        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            // The title line is the report name, e.g. "CheckOut58" from
            // "TortaVo.RENRONIX.OBRILIO.CheckOut58.rdlc".
            string[] parts = ReportEmbeddedResource.Split('.');
            string name = parts[parts.Length - 2];
            List<string> lines = new List<string>();
            lines.Add(name);
            foreach (ReportParameter p in parameters)
            {
                string[] values = new string[p.Values.Count];
                p.Values.CopyTo(values, 0);
                lines.AddRange((p.Name + ": " + string.Join(", ", values)).Replace("\r\n", "\n").Split('\n'));
            }
            foreach (ReportDataSource ds in dataSources)
            {
                lines.Add("");
                foreach (DataRow row in ((DataTable)ds.Value).Rows)
                {
                    lines.Add(string.Join("  ", row.ItemArray));
                }
            }

            if (Rendered != null)
            {
                Rendered(lines.ToArray());
            }

            XmlDocument info = new XmlDocument();
            info.LoadXml(deviceInfo);
            float width = ToUnits(info, "PageWidth");
            float height = ToUnits(info, "PageHeight");
            float left = ToUnits(info, "MarginLeft");
            float top = ToUnits(info, "MarginTop");
            int perPage = (int)((height - top - ToUnits(info, "MarginBottom")) / LineHeight);

            for (int first = 0; first < lines.Count; first += perPage)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    for (int i = first; i < lines.Count && i < first + perPage; i++)
                    {
                        path.AddString(lines[i], FontFamily.GenericMonospace, (int)FontStyle.Regular, FontSize,
                            new PointF(left, top + (i - first) * LineHeight), StringFormat.GenericTypographic);
                    }
                    path.Flatten();
                    WriteEmf(createStream(name, "EMF", null, "image/x-emf", false), path, (int)width, (int)height);
                }
            }
            warnings = new Warning[0];
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Converts a size such as "6CM", "58mm" or "3in" to 0.1 mm units.
        /// </summary>
        private static float ToUnits(XmlDocument info, string name)
        {
            string size = info.DocumentElement[name].InnerText.Trim().ToLower();
            float value = float.Parse(size.Substring(0, size.Length - 2), CultureInfo.InvariantCulture);
            switch (size.Substring(size.Length - 2))
            {
                case "cm":
                    return value * 100;
                case "in":
                    return value * 254;
                default:
                    return value * 10;
            }
        }

        /// <summary>
        /// Writes one EMF page of width × height units (0.1 mm each) that fills the flattened path
        /// in black.
        /// </summary>
        private static void WriteEmf(Stream stream, GraphicsPath path, int width, int height)
        {
            // Figures whose boxes overlap (a glyph and its holes) go into one polygon, so the fill
            // rule keeps the holes (libgdiplus fills each polygon record, and each polygon of a
            // polypolygon, on its own). Glyphs that stand apart get polygons of their own, so no
            // joining edge runs between them.
            List<List<PointF[]>> groups = new List<List<PointF[]>>();
            List<RectangleF> boxes = new List<RectangleF>();
            PointF[] points = path.PointCount > 0 ? path.PathPoints : new PointF[0];
            byte[] types = path.PointCount > 0 ? path.PathTypes : new byte[0];
            for (int first = 0, next; first < points.Length; first = next)
            {
                next = first + 1;
                while (next < points.Length && (types[next] & (byte)PathPointType.PathTypeMask) != (byte)PathPointType.Start)
                {
                    next++;
                }
                PointF[] figure = new PointF[next - first];
                Array.Copy(points, first, figure, 0, figure.Length);
                List<PointF[]> group = new List<PointF[]>();
                group.Add(figure);
                RectangleF box = Box(figure);
                for (int j = groups.Count - 1; j >= 0; j--)
                {
                    if (boxes[j].IntersectsWith(box))
                    {
                        group.InsertRange(0, groups[j]);
                        box = RectangleF.Union(box, boxes[j]);
                        groups.RemoveAt(j);
                        boxes.RemoveAt(j);
                    }
                }
                groups.Add(group);
                boxes.Add(box);
            }

            // Within a group each figure is closed and entered from the start of the figure before
            // it, and the way back over those starts is walked at the end: every joining edge runs
            // once in each direction and encloses nothing.
            List<List<PointF>> polygons = new List<List<PointF>>();
            int polygonsSize = 0;
            foreach (List<PointF[]> group in groups)
            {
                List<PointF> polygon = new List<PointF>();
                List<PointF> starts = new List<PointF>();
                foreach (PointF[] figure in group)
                {
                    if (starts.Count > 0)
                    {
                        polygon.Add(starts[0]);
                    }
                    starts.Insert(0, figure[0]);
                    polygon.AddRange(figure);
                }
                polygon.AddRange(starts);
                polygons.Add(polygon);
                polygonsSize += 28 + 4 * polygon.Count;
            }
            BinaryWriter w = new BinaryWriter(stream);

            // EMR_HEADER: the reference device has 10 pixels per mm, so one pixel is one unit.
            w.Write(1);
            w.Write(88);
            WriteRect(w, 0, 0, width - 1, height - 1);
            WriteRect(w, 0, 0, width * 10 - 1, height * 10 - 1);
            w.Write(0x464D4520);
            w.Write(0x10000);
            w.Write(88 + 12 + 12 + 12 + polygonsSize + 20);
            w.Write(5 + polygons.Count);
            w.Write((short)1);
            w.Write((short)0);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(1000);
            w.Write(1000);
            w.Write(100);
            w.Write(100);

            // EMR_SELECTOBJECT BLACK_BRUSH, EMR_SELECTOBJECT NULL_PEN, EMR_SETPOLYFILLMODE WINDING
            w.Write(37);
            w.Write(12);
            w.Write(unchecked((int)0x80000004));
            w.Write(37);
            w.Write(12);
            w.Write(unchecked((int)0x80000008));
            w.Write(19);
            w.Write(12);
            w.Write(2);

            // EMR_POLYGON16
            foreach (List<PointF> polygon in polygons)
            {
                w.Write(86);
                w.Write(28 + 4 * polygon.Count);
                WriteRect(w, 0, 0, width - 1, height - 1);
                w.Write(polygon.Count);
                foreach (PointF point in polygon)
                {
                    w.Write((short)Math.Round(point.X));
                    w.Write((short)Math.Round(point.Y));
                }
            }

            // EMR_EOF
            w.Write(14);
            w.Write(20);
            w.Write(0);
            w.Write(16);
            w.Write(20);
            w.Flush();
        }

        private static RectangleF Box(PointF[] figure)
        {
            float left = figure[0].X, top = figure[0].Y, right = left, bottom = top;
            foreach (PointF point in figure)
            {
                left = Math.Min(left, point.X);
                top = Math.Min(top, point.Y);
                right = Math.Max(right, point.X);
                bottom = Math.Max(bottom, point.Y);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        private static void WriteRect(BinaryWriter w, int left, int top, int right, int bottom)
        {
            w.Write(left);
            w.Write(top);
            w.Write(right);
            w.Write(bottom);
        }
    }
}
