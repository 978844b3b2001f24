using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace BRALADOR.Common.Reporting
{
    /// <summary>
    /// Gives PDFsharp the report's fonts from the system's font folder: Arial on Windows, DejaVu
    /// Sans elsewhere, regular or bold, whatever family the document names.
    /// </summary>
    internal class ReportFontResolver : IFontResolver
    {
        private static readonly string[] Folders =
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
            "/usr/share/fonts/truetype/dejavu"
        };

        private static readonly string[] Regular = { "arial.ttf", "DejaVuSans.ttf" };
        private static readonly string[] Bold = { "arialbd.ttf", "DejaVuSans-Bold.ttf" };

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) =>
            new FontResolverInfo(bold ? "Bold" : "Regular");

        public byte[] GetFont(string faceName)
        {
            var names = faceName == "Bold" ? Bold : Regular;
            var file = Folders.Where(folder => !string.IsNullOrEmpty(folder))
                .SelectMany(folder => names.Select(name => Path.Combine(folder, name)))
                .FirstOrDefault(File.Exists);
            return file == null ? null : File.ReadAllBytes(file);
        }
    }
}
