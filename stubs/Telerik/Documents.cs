// Small working replacement for the Telerik document model that the app's files call: a no-wrap
// layout of tables, measured in Courier, and a PDF provider that draws it through PdfPig.
namespace Telerik.Windows.Documents.Layout
{
    public enum DocumentLayoutMode { FlowNoWrap }
    public record struct SizeF(float Width, float Height);
    public record struct PointF(float X, float Y) { public static PointF Empty => default; }
    public record struct RectangleF(PointF Location, SizeF Size);
}

namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Layout;

    public enum RadTextAlignment { Left }

    public class DocumentElementCollection<T> : List<T>
    {
        public T First => this.FirstOrDefault();
    }

    public class Block { }

    public class Section
    {
        public DocumentElementCollection<Block> Blocks { get; } = new();
    }

    public class Span
    {
        public string Text { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Paragraph : Block
    {
        public RadTextAlignment TextAlignment { get; set; }
        public DocumentElementCollection<Span> Inlines { get; } = new();
    }

    public class TableCell
    {
        readonly TableRow row;
        internal TableCell(TableRow row) => this.row = row;
        internal RectangleF Bounds;
        internal IEnumerable<Span> Spans => Blocks.OfType<Paragraph>().SelectMany(p => p.Inlines);
        public DocumentElementCollection<Block> Blocks { get; } = new();
        public Color Background { get; set; }
        public TableCell NextSibling => row.Cells.ElementAtOrDefault(row.Cells.IndexOf(this) + 1);
    }

    public class TableRow
    {
        public DocumentElementCollection<TableCell> Cells { get; } = new();
    }

    public class Table : Block
    {
        readonly int columns;
        public DocumentElementCollection<TableRow> Rows { get; } = new();

        public Table(int rows, int columns)
        {
            this.columns = columns;
            for (int i = 0; i < rows; i++) AddRow();
        }

        public TableRow AddRow()
        {
            var row = new TableRow();
            for (int i = 0; i < columns; i++) row.Cells.Add(new TableCell(row));
            Rows.Add(row);
            return row;
        }

        // Each column is as wide as its longest text, in Courier (0.6 of the font size a character), plus padding.
        internal float[] Widths() => Enumerable.Range(0, columns)
            .Select(i => Rows.Max(r => r.Cells[i].Spans.Sum(s => s.Text.Length)) * RadDocument.CharWidth + 2 * RadDocument.Padding).ToArray();
    }

    public class RadDocument
    {
        internal const float FontSize = 10, CharWidth = 0.6f * FontSize, Padding = 4, RowHeight = 16;
        public static readonly SizeF MAX_DOCUMENT_SIZE = new(float.MaxValue, float.MaxValue);
        public DocumentElementCollection<Section> Sections { get; } = new();
        public DocumentLayoutMode LayoutMode { get; set; }
        public SizeF DesiredSize { get; private set; }
        internal IEnumerable<Table> Tables => Sections.SelectMany(s => s.Blocks).OfType<Table>();

        /// <summary>
        /// Lays out only tables, with one fixed row height and no wrapping; text outside a table
        /// gets no size or place, unlike Telerik's layout.
        /// </summary>
        public void Measure(SizeF availableSize)
        {
            DesiredSize = new(Math.Min(Tables.Max(t => t.Widths().Sum()), availableSize.Width),
                Math.Min(Tables.Sum(t => t.Rows.Count) * RowHeight, availableSize.Height));
        }

        public void Arrange(RectangleF finalRect)
        {
            var y = finalRect.Location.Y;
            foreach (var table in Tables)
            {
                var widths = table.Widths();
                foreach (var row in table.Rows)
                {
                    var x = finalRect.Location.X;
                    for (int i = 0; i < widths.Length; i++)
                    {
                        row.Cells[i].Bounds = new(new(x, y), new(widths[i], RowHeight));
                        x += widths[i];
                    }
                    y += RowHeight;
                }
            }
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders
{
    using System;
    using Telerik.Windows.Documents.FormatProviders.Pdf;

    public static class DocumentFormatProvidersManager
    {
        public static PdfFormatProvider GetProviderByExtension(string extension) =>
            extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase) ? new PdfFormatProvider() : null;
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    using System.IO;
    using System.Linq;
    using Telerik.Windows.Documents.Model;
    using UglyToad.PdfPig.Core;
    using UglyToad.PdfPig.Fonts.Standard14Fonts;
    using UglyToad.PdfPig.Writer;

    public class PdfFormatProvider
    {
        /// <summary>
        /// Draws only table cells and their spans, on a single page sized to DesiredSize plus a
        /// margin, always in Courier; Telerik's provider exports every kind of block.
        /// </summary>
        public void Export(RadDocument document, Stream output)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Courier);
            const float margin = RadDocument.Padding;
            var page = builder.AddPage(document.DesiredSize.Width + 2 * margin, document.DesiredSize.Height + 2 * margin);
            page.SetStrokeColor(0, 0, 0);
            foreach (var cell in document.Tables.SelectMany(t => t.Rows).SelectMany(r => r.Cells))
            {
                var (at, size) = (cell.Bounds.Location, cell.Bounds.Size);
                var x = margin + at.X + RadDocument.Padding;
                var bottom = margin + document.DesiredSize.Height - at.Y - size.Height;
                page.SetTextAndFillColor(cell.Background.R, cell.Background.G, cell.Background.B);
                page.DrawRectangle(new PdfPoint(margin + at.X, bottom), size.Width, size.Height, 1, true);
                foreach (var span in cell.Spans)
                {
                    page.SetTextAndFillColor(span.ForeColor.R, span.ForeColor.G, span.ForeColor.B);
                    page.AddText(span.Text, RadDocument.FontSize, new PdfPoint(x, bottom + RadDocument.Padding + 1), font);
                    x += span.Text.Length * RadDocument.CharWidth;
                }
            }
            output.Write(builder.Build());
        }
    }
}
