/*
 * Action enums, where ActionPositionEnum keeps only Add and Update and has no Delete.
 */
namespace CommonFrontEnd.ViewModel.OtherTerminal
{
    public enum ActionEnum
    {
        Add, Update, Delete
    }

    public enum ActionPositionEnum
    {
        Add, Update
    }
}
