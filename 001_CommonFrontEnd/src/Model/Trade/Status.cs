/*
 * Two implicitly numbered members, so Allowed is 0 and the default.
 */
namespace CommonFrontEnd.Model.Trade
{
    public enum Status
    {
        Allowed,
        Blocked,
    }
}
