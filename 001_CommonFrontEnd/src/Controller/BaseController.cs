namespace CommonFrontEnd.Controller
{
    /// <summary>
    /// Base of the controllers that hand requests on to the servers.
    /// </summary>
    public class BaseController
    {
    }
}
