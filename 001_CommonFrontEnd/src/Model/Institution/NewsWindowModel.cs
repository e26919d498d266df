/*
 * Holds one news entry's text, time and online marker for display. Although it derives from
 * BaseViewModel, none of its setters raise a change notification, so values changed after a view
 * has bound to them are not shown. isOnline is stored as text rather than a bool.
 */
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.Model.Institution
{
    class NewsWindowModel : BaseViewModel
    {
        private string _MessageTxt = null;
        public string NewsTxt
        {
            set
            {
                _MessageTxt = value;
            }
            get
            {
                return _MessageTxt;
            }
        }

        private string _Time = null;
        public string Time
        {
            set
            {
                _Time = value;
            }
            get
            {
                return _Time;
            }
        }

        private string _isOnline = null;
        public string isOnline
        {
            set
            {
                _isOnline = value;
            }
            get
            {
                return _isOnline;
            }
        }
    }
}
