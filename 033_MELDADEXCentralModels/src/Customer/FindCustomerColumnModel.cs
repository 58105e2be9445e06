/*
 * Describes one selectable column with a column name, display text, an ID and a checked flag. Each
 * setter first compares the new value with its backing field. It calls the inherited
 * NotifyPropertyChanged with the property's name only when the value differs, so assigning the
 * same value again raises no second notification.
 */
namespace MELDADEX.Central.Models.Customer
{
    public class FindCustomerColumnModel: SynchronizableModel
    {
        private string columnName;
        private string displayText;
        private int id;
        private bool isChecked;

        public string ColumnName
        {
            get { return columnName; }
            set
            {
                // String inequality compares by value, so assigning an equal string or null over
                // null does not notify.
                if (columnName != value)
                {
                    columnName = value;
                    NotifyPropertyChanged("ColumnName");
                }
            }
        }

        public string DisplayText
        {
            get { return displayText; }
            set
            {
                if (displayText != value)
                {
                    displayText = value;
                    NotifyPropertyChanged("DisplayText");
                }
            }
        }

        public int ID
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    NotifyPropertyChanged("IsChecked");
                }
            }
        }
    }
}
