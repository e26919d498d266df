/*
 * Empty model: it has no members, and its constructor does nothing.
 */
namespace CommonFrontEnd.Model
{
    public class LoginScreenModel
    {
        public LoginScreenModel()
        {
            
        }
    }
}
