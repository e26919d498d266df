/*
 * Declares an internal class holding a single string property over a private field, which stays
 * null until it is set and raises no notification.
 */
namespace CommonFrontEnd.Model.Profiling
{
    class EmailProfilingModel
    {
        private string myVar;
        public string MyProperty
        {
            get { return myVar; }
            set { myVar = value; }
        }
    }
}
