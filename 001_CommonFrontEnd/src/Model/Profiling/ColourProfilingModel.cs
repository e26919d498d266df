/*
 * Declares an internal class that has only an empty constructor, so it holds no data and has no
 * behaviour.
 */
namespace CommonFrontEnd.Model.Profiling
{
    class ColourProfilingModel
    {
        public ColourProfilingModel()
        {
        }
    }
}
