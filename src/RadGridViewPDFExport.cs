namespace ExportGridToPDFDemo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Media;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;

    public class RadGridViewPDFExport
	{
        /// <summary>
        /// Builds a one-table document from the grid's CSV export. The first line becomes the
        /// header row and each later line a data row. The document is laid out before it is
        /// returned.
        /// </summary>
        public static RadDocument Export(RadGridView Grid)
        {
            //Export the contents to a MemoryStream which we will be returning
            GridViewExportOptions options = null;
            RadDocument document = null;
            Table table = null;
            StreamReader reader = null;
            int rowCount = 0;

            options = new GridViewExportOptions();
            // CSV is used so each exported line can be split back into its cell values.
            options.Format = ExportFormat.Csv;
            options.Items = Grid.Items;
            options.ShowColumnFooters = false;
            options.ShowColumnHeaders = true;
            options.ShowGroupFooters = false;

            MemoryStream ms = new MemoryStream();
            Grid.Export(ms, options);
            // Rewinds the stream after writing so the reader starts from the first line.
            ms.Position = 0;

            // We are iterating through the rows so they can be parsed and added to the Rad control
            reader = new StreamReader(ms);
            while (!reader.Peek().Equals(-1))
            {
                //Read the column values and store them in an array
                string line = reader.ReadLine();
                // Split only on the commas outside quotes, so a quoted value keeps its commas.
                string[] columns = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

                //Remove the first and last double quotes in each value, and undo the doubling of quotes inside it
                for (int i = 0; i < columns.Length; i++)
                {
                    // Each value is expected to be wrapped in double quotes, e.g. "Bill" becomes
                    // Bill, so every value must be at least two characters long.
                    columns[i] = columns[i].Remove(0, 1);
                    columns[i] = columns[i].Remove(columns[i].Length - 1, 1);
                    columns[i] = columns[i].Replace("\"\"", "\"");
                }

                switch (rowCount)
                {
                    case 0:
                        TableCell cell = null;

                        //Create the document,table, and header row
                        document = new RadDocument();
                        // The table width comes from the header line. Rows added later get the
                        // same cell count, and each data line must supply at least that many
                        // values.
                        table = new Table(1, columns.Length);

                        document.Sections.Add(new Section());
                        document.Sections.First.Blocks.Add(table);

                        //Iterate all the values and add them as cells in the table
                        foreach (string columnValue in columns)
                        {
                            if (cell == null)
                            {
                                cell = table.Rows.First.Cells.First;
                            }
                            else
                            {
                                // Header cells are filled left to right by walking from the first
                                // cell to its siblings.
                                cell = (TableCell)cell.NextSibling;
                            }

                            Paragraph p = new Paragraph();
                            p.TextAlignment = RadTextAlignment.Left;
                            cell.Blocks.Add(p);
                            cell.Background = Colors.White;

                            Span s = new Span();
                            // A blank value becomes a single space, e.g. "" becomes " ", so no
                            // cell gets an empty span.
                            s.Text = columnValue.Trim().Equals("") ? " " : columnValue;
                            s.ForeColor = Colors.Black;

                            p.Inlines.Add(s);
                        }

                        break;
                    default:

                        int columnCount = 0;

                        //Add each row
                        TableRow row = table.AddRow();

                        //Similarly to the Header row we are iterating the values and adding them to the row
                        foreach (TableCell dataCell in row.Cells)
                        {
                            Paragraph p = new Paragraph();
                            p.TextAlignment = RadTextAlignment.Left;
                            dataCell.Blocks.Add(p);
                            dataCell.Background = Colors.White;

                            Span s = new Span();
                            s.Text = columns[columnCount].Trim().Equals("") ? " " : columns[columnCount];
                            s.ForeColor = Colors.Black;

                            p.Inlines.Add(s);

                            columnCount++;
                        }

                        break;
                }

                // Increment the Row we are on
                rowCount++;
            }

            document.LayoutMode = DocumentLayoutMode.FlowNoWrap;
            // The document needs measuring and arranging before the PDF provider can export it.
            document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
            document.Arrange(new RectangleF(PointF.Empty, document.DesiredSize));

            return document;
        }
	}
}
