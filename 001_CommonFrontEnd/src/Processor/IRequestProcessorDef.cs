/*
 * Request and response kind enums. RequestType and ResponseType list the same four values in the
 * same order, so their integer values line up.
 */
namespace CommonFrontEnd.Processor
{
    public enum RequestType
    {
        LogOn,
        LogOff,
        ChangePassword,
        TraderPasswordReset
    }

    public enum ResponseType
    {
        LogOn,
        LogOff,
        ChangePassword,
        TraderPasswordReset
    }

    public enum ResponseUMSType
    {
        LogOffUMS
    }
}
