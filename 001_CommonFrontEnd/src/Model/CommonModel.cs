using CommonFrontEnd.Enums;
using CommonFrontEnd.Market_Watch.Services;
using CommonFrontEnd.Views.Framework;
using CommunicationHandler;
using DataBaseHandler;
using MainView;
using MainView.ViewModel;
using System.Windows.Forms;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// Declares no members, so an instance carries no state.
    /// </summary>
    public class CommonModel
    {      
    }      
}
