/*
 * Holds one person's first name, surname and username as read/write string properties; MainPage
 * creates three of these and lists them in its grid.
 */
namespace ExportGridToPDFDemo
{
    public class Users
    {
        #region member variables

        private string _FirstName;
        private string _Surname;
        private string _Username;

        #endregion

        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        public string Surname
        {
            get { return _Surname; }
            set { _Surname = value; }
        }

        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }


    }
}
