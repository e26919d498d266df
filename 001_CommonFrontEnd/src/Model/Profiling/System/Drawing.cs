/*
 * An empty class with no members or behaviour.
 */
namespace CommonFrontEnd.Model.Profiling.System
{
    public class Drawing
    {
    }
}
