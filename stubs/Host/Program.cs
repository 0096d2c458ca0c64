// Stand-in for the browser that hosts the Silverlight plug-in: starts the app, writes its page,
// clicks the button that each input line names, and ends the app at the end of input.
using System;
using System.Windows.Controls.Primitives;

var app = new ExportGridToPDFDemo.App();
app.Start();
app.RootVisual.Render(Console.Out);
for (string line; (line = Console.ReadLine()) != null;)
    if (app.RootVisual.FindName(line) is ButtonBase button) app.Deliver(button.OnClick);
app.Stop();
