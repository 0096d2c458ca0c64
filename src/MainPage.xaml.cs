/*
 * Shows three sample users in a RadGridView. The export button turns the grid into a RadDocument
 * table, asks where to save it, and writes it as PDF through the provider found for the .PDF
 * extension. Any failure while building, choosing the file or writing is shown in a message box.
 */
namespace ExportGridToPDFDemo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using Telerik.Windows.Documents.FormatProviders.Pdf;
    using Telerik.Windows.Documents.Model;

    public partial class MainPage : UserControl
    {
        #region variables

        List<Users> _users = null;
        /// <summary>
        /// Scratch reference reused for each sample user, so after the constructor it points at the
        /// last one added.
        /// </summary>
        Users _user = null;

        #endregion

        public MainPage()
        {
            InitializeComponent();

            _users = new List<Users>();

            _user = new Users();
            _user.FirstName = "Bill";
            _user.Surname = "Clinton";
            _user.Username = "BillC";
            _users.Add(_user);

            _user = new Users();
            _user.FirstName = "George";
            _user.Surname = "Bush";
            _user.Username = "GeorgeB";
            _users.Add(_user);

            _user = new Users();
            _user.FirstName = "Barack";
            _user.Surname = "Obama";
            _user.Username = "BarackO";
            _users.Add(_user);

            grdList.ItemsSource = _users;

        }

        private void cmdExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = null;
            RadDocument document = null;

            try
            {
                dialog = new SaveFileDialog();

                // The document is built before the dialog opens, so the grid is converted even
                // when the user then cancels.
                document = RadGridViewPDFExport.Export(grdList);

                dialog.DefaultExt = "PDF";
                dialog.Filter = string.Format("PDF Files (*.{0})|*.{0}|All Files (*.*)|*.*", dialog.DefaultExt);

                // ShowDialog returns a nullable bool, and comparing it with true treats both false
                // and null as no save.
                if (dialog.ShowDialog().Equals(true))
                {
                    // OpenFile creates the chosen file before the null check below, so a null
                    // document leaves that file empty.
                    using (Stream stream = dialog.OpenFile())
                    {
                        if (document != null)
                        {
                            var provider = Telerik.Windows.Documents.FormatProviders.DocumentFormatProvidersManager.GetProviderByExtension(".PDF");
                            provider.Export(document, stream);
                            stream.Close();
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                MessageBox.Show(string.Format("An error occurred while exporting the Records - {0}", Exc.Message));
            }
        }
    }
}
