/*
 * Declares LoginController as an internal class with no members or state.
 */
using CommonFrontEnd.Model;
using CryptoMessage;

namespace CommonFrontEnd.Controller.Login
{
    class LoginController
    {
    }
}
