/*
 * Request that adds hour, minute, second and a filler, all as plain strings, to the message tag
 * inherited from orderBaseRequest. None of the setters validate or notify.
 */
namespace CommonFrontEnd.Model.Order {
    public  class OrderNomralRequest : orderBaseRequest {
        private string _hour;

        public string Hour {
            get { return _hour; }
            set { _hour = value; }
        }
        private string _minute;

        public string Minute {
            get { return _minute; }
            set { _minute = value; }
        }
        private string _second;

        public string Second {
            get { return _second; }
            set { _second = value; }
        }
        private string _filler;

        public string Filler {
            get { return _filler; }
            set { _filler = value; }
        }
    }
}
