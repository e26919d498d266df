/*
 * Plain holder for one saved window: its name, an int open flag and a string of extra data. The
 * setters only store values and raise no change events, and nothing limits IsOpen to 0 or 1.
 */
namespace CommonFrontEnd.Model
{
    public class WorkspaceModel
    {
        private string _WindowName;
        public string WindowName
        {
            get { return this._WindowName; }
            set
            {
                this._WindowName = value;
            }
        }

        private int _IsOpen;
        public int IsOpen
        {
            get { return this._IsOpen; }
            set
            {
                this._IsOpen = value;
            }
        }

        private string _AdditionalData;
        public string AdditionalData
        {
            get { return this._AdditionalData; }
            set
            {
                this._AdditionalData = value;
            }
        }
    }
}
