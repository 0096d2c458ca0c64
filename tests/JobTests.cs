/*
 * Drives the demo through the console-based host runtime: the first test renders the started page,
 * the second clicks Export with typed save answers and reads back the PDF, the third builds the
 * export table straight from a grid, and the last checks how an exception at startup reaches the
 * page script. Started gives a fresh, started App, and Click feeds one answer through Console.In
 * and returns what Console.Out receives during the click.
 */
using System;
using System.IO;
using System.Linq;
using ExportGridToPDFDemo;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using UglyToad.PdfPig;
using Xunit;

// One class: these tests redirect the console and share the plug-in's dispatcher.
public class JobTests
{
    static App Started()
    {
        var app = new App();
        app.Start();
        return app;
    }

    static string Click(App app, string answer)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(answer));
        // Deliver also drains the dispatcher queue, so work the click queued has printed before
        // the output is read.
        app.Deliver(((RadButton)app.RootVisual.FindName("cmdExport")).OnClick);
        return output.ToString();
    }

    [Fact]
    public void StartShowsTheGridAndTheExportButton()
    {
        var page = new StringWriter();
        Started().RootVisual.Render(page);
        Assert.Equal("FirstName\tSurname\tUsername\nBill\tClinton\tBillC\nGeorge\tBush\tGeorgeB\nBarack\tObama\tBarackO\n[Export]\n", page.ToString());
    }

    [Fact]
    public void ExportWritesThePdfOnlyWhereTheUserSaysSo()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var app = Started();

        // A blank answer cancels the dialog, so no file appears and nothing reports an error.
        Assert.DoesNotContain("error", Click(app, "\n"));
        Assert.Empty(Directory.GetFiles(folder));

        Assert.StartsWith("Save as", Click(app, Path.Combine(folder, "users") + "\n"));
        using (var pdf = PdfDocument.Open(Path.Combine(folder, "users.PDF")))
            Assert.Equal("FirstNameSurnameUsernameBillClintonBillCGeorgeBushGeorgeBBarackObamaBarackO", pdf.GetPage(1).Text);

        Assert.Contains("An error occurred while exporting the Records - Could not find a part of the path",
            Click(app, Path.Combine(folder, "missing", "users") + "\n"));
    }

    [Fact]
    public void ExportOfAGridBuildsAHeaderRowAndARowPerItem()
    {
        var grid = new RadGridView { ItemsSource = new[] { new Users { FirstName = "Ada", Surname = "", Username = "ada" }, new Users { FirstName = "Alan \"AT\"", Surname = "Turing, OBE", Username = "at" } } };
        var table = (Table)RadGridViewPDFExport.Export(grid).Sections.First.Blocks.First;
        var texts = table.Rows.Select(r => string.Join("|", r.Cells.Select(c => ((Paragraph)c.Blocks.First).Inlines.First.Text)));
        // Ada's empty Surname comes out as a single space, while quotes and commas in the text
        // pass through unchanged.
        Assert.Equal(new[] { "FirstName|Surname|Username", "Ada| |ada", "Alan \"AT\"|Turing, OBE|at" }, texts);
    }

    [Fact]
    public void AnUnhandledErrorIsThrownInThePageWithItsMessageEscaped()
    {
        var page = new StringWriter();
        Console.SetError(page);
        var app = new App();
        app.Startup += (sender, e) => throw new InvalidOperationException("say \"no\" to C:\\temp\r\nnow");
        app.Start();
        // The message reaches Eval on one line: double quotes become apostrophes, the backslash is
        // doubled, and CRLF becomes a backslash followed by n.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application say 'no' to C:\\\\temp\\nnow   at ", page.ToString());
        Assert.EndsWith("\");\n", page.ToString());
        Assert.DoesNotContain("\n", page.ToString().TrimEnd('\n'));
    }
}
