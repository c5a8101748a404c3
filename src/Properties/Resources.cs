// Stands in for the generated Properties/Resources.resx + Resources.Designer.cs: the image art is
// missing, so every image here (and every name asked of ResourceManager) is a blank placeholder.
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Resources;

namespace TortaVo.RENRONIX.Properties
{
    /// <summary>
    /// Every image this class hands out is a 1x1 transparent placeholder, whether it is read from a
    /// property or asked for by name through ResourceManager.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Built on the first read of ResourceManager and kept after that, so every later read
        /// returns the same manager object.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Returns a blank image for any name (the code asks for images named in TBLanguage).
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new BlankResourceManager();
                return resourceMan;
            }
        }

        /// <summary>
        /// A new 1x1 transparent PNG image. It is loaded from PNG bytes, like a real resource
        /// image, so that Save(stream, RawFormat) works on it (BaseForm.convertByte).
        /// </summary>
        private static Bitmap Blank()
        {
            MemoryStream ms = new MemoryStream();
            // A new Bitmap(1, 1) is 32bpp ARGB with its one pixel zeroed, which is fully
            // transparent. This bitmap only supplies the PNG bytes and is disposed once they are
            // written.
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                // A Bitmap made in memory has RawFormat MemoryBmp, and GDI+ has no encoder for
                // that format. Encoding to PNG and decoding again gives the returned image a
                // RawFormat of Png.
                bmp.Save(ms, ImageFormat.Png);
            }
            // The stream stays open for the life of the image, as GDI+ needs.
            return new Bitmap(ms);
        }

        /// <summary>
        /// Only the two GetObject overloads are replaced. Both ignore the name and culture, so a
        /// misspelt resource name still gives an image rather than null.
        /// </summary>
        private class BlankResourceManager : ResourceManager
        {
            public override object GetObject(string name)
            {
                // Each call decodes a new Bitmap, so every caller owns its image, and disposing it
                // leaves the images of other callers intact.
                return Blank();
            }

            /// <summary>
            /// The culture overload behaves the same way, so no culture-specific image can differ
            /// from the neutral one here.
            /// </summary>
            public override object GetObject(string name, CultureInfo culture)
            {
                return Blank();
            }
        }

        /// <summary>
        /// This property and every one below build a fresh image on each read. Reading one twice
        /// gives two distinct objects, so comparing two reads by reference is never true.
        /// </summary>
        internal static Bitmap ComboIcon
        {
            get { return Blank(); }
        }

        internal static Bitmap Import
        {
            get { return Blank(); }
        }

        internal static Bitmap NoPic
        {
            get { return Blank(); }
        }

        internal static Bitmap ad
        {
            get { return Blank(); }
        }

        internal static Bitmap btnAdd0
        {
            get { return Blank(); }
        }

        internal static Bitmap btnAdd1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnArea1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnArea2
        {
            get { return Blank(); }
        }

        internal static Bitmap btnBK1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnDel0
        {
            get { return Blank(); }
        }

        internal static Bitmap btnDel1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnExcel0
        {
            get { return Blank(); }
        }

        internal static Bitmap btnExcel1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnFind0
        {
            get { return Blank(); }
        }

        internal static Bitmap btnFind1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnFind12
        {
            get { return Blank(); }
        }

        internal static Bitmap btnFind2
        {
            get { return Blank(); }
        }

        internal static Bitmap btnMin1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnMin2
        {
            get { return Blank(); }
        }

        internal static Bitmap btnPrice1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnPrice2
        {
            get { return Blank(); }
        }

        internal static Bitmap btnPrint1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnPrint2
        {
            get { return Blank(); }
        }

        internal static Bitmap btnQuery0
        {
            get { return Blank(); }
        }

        internal static Bitmap btnQuery1
        {
            get { return Blank(); }
        }

        internal static Bitmap btnTagPrint0
        {
            get { return Blank(); }
        }

        internal static Bitmap login
        {
            get { return Blank(); }
        }

        internal static Bitmap login1
        {
            get { return Blank(); }
        }

        internal static Bitmap mdiLogo
        {
            get { return Blank(); }
        }

        internal static Bitmap paotui1
        {
            get { return Blank(); }
        }

        internal static Bitmap subAdd0
        {
            get { return Blank(); }
        }

        internal static Bitmap subAdd1
        {
            get { return Blank(); }
        }

        /// <summary>
        /// The property names must match the identifiers the rest of the program uses, and this
        /// non-ASCII one is no exception. Renaming any property breaks every caller that reads it.
        /// </summary>
        internal static Bitmap 未标题_1
        {
            get { return Blank(); }
        }
    }
}
