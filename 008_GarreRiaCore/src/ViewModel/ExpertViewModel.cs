/*
 * Holds one expert's details for binding. UserName, Status and ProductLineName raise change
 * notifications; the other properties are plain values, so bindings will not see them change.
 */
using System.Windows.Controls;

namespace GarreRia.Core.ViewModel
{
    class ExpertViewModel : ViewModelBase
    {
        public int Id { get; set; }
        public int ProductLineCode { get; set; }

        private string _productLineName;

        /// <summary>
        /// The property can be read by a binding and raises a change notification.
        /// </summary>
        public string ProductLineName
        {
            get { return _productLineName; }
            set
            {
                // Notifies only on an actual change, so setting the same value again raises no
                // further event.
                if (_productLineName != value)
                {
                    _productLineName = value;
                    OnPropertyChanged(PropertyName.ProductLineName);
                }
            }
        }

        /// <summary>
        /// Filled with the sender id of an invitation and used as the recipient of the accept or
        /// reject answer.
        /// </summary>
        public string Uid { get; set; }

        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged(PropertyName.UserName);
                }
            }
        }
        public string CreateBy { get; set; }
        public string ModifyBy { get; set; }
        public int CreateTime { get; set; }
        public int UpdateTime { get; set; }
        public int Disabled { get; set; }
        
        private string _status;

        public string Status 
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(PropertyName.Status);
                }
            }
        }

        public string Platform { get; set; }

        /// <summary>
        /// These names must match the property names exactly, or bound views will not refresh.
        /// </summary>
        private static class PropertyName
        {
            public const string Status = "Status";
            public const string UserName = "UserName";
            public const string ProductLineName = "ProductLineName";
        }
    }
}
