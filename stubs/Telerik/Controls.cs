// Small working replacement for the Telerik grid and button that the app's files call: the grid
// shows its items as text and exports them as quoted CSV, one column per public property.
namespace Telerik.Windows.Data
{
    using System;
    using System.Collections;

    public class DataItemCollection : IEnumerable
    {
        readonly IEnumerable source;
        public DataItemCollection(IEnumerable source) => this.source = source ?? Array.Empty<object>();
        public IEnumerator GetEnumerator() => source.GetEnumerator();
    }
}

namespace Telerik.Windows.Controls
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Data;

    public enum ExportFormat { Csv }

    public class GridViewExportOptions
    {
        public ExportFormat Format { get; set; }
        public IEnumerable Items { get; set; }
        public bool ShowColumnFooters { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowGroupFooters { get; set; }
    }

    public class RadButton : ButtonBase { }

    public class RadGridView : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
        public DataItemCollection Items => new DataItemCollection(ItemsSource);

        IEnumerable<string[]> Lines(bool headers, IEnumerable items)
        {
            var columns = Items.Cast<object>().FirstOrDefault()?.GetType().GetProperties() ?? [];
            if (headers) yield return columns.Select(c => c.Name).ToArray();
            foreach (var item in items) yield return columns.Select(c => $"{c.GetValue(item)}").ToArray();
        }

        /// <summary>
        /// Ignores the format and footer options and always writes quoted CSV, with columns from
        /// the first item's public properties, whereas Telerik exports the grid's own columns.
        /// </summary>
        public void Export(Stream stream, GridViewExportOptions options)
        {
            var writer = new StreamWriter(stream);
            foreach (var line in Lines(options.ShowColumnHeaders, options.Items))
                writer.WriteLine(string.Join(",", line.Select(v => "\"" + v.Replace("\"", "\"\"") + "\"")));
            writer.Flush();
        }

        public override void Render(TextWriter writer)
        {
            foreach (var line in Lines(true, Items)) writer.WriteLine(string.Join("\t", line));
        }
    }
}
