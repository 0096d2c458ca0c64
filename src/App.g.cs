// Stands in for the half of App that Silverlight's build generates from App.xaml.
namespace ExportGridToPDFDemo
{
    using System;
    using System.Windows;

    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ExportGridToPDFDemo;component/App.xaml", UriKind.Relative));
        }
    }
}
