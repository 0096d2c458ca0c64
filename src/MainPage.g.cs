// Stands in for the half of MainPage that Silverlight's build generates from MainPage.xaml.
namespace ExportGridToPDFDemo
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal RadGridView grdList;
        internal RadButton cmdExport;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ExportGridToPDFDemo;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.grdList = (RadGridView)this.FindName("grdList");
            this.cmdExport = (RadButton)this.FindName("cmdExport");
        }
    }
}
