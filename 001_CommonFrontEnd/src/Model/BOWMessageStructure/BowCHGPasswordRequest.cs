/*
 * Carries old, new and confirmation passwords; nothing here checks that new and confirmation
 * match.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowCHGPasswordRequest
    {

       public string OldPassword { get; set; }
       public string NewPassword { get; set; }
       public string ConfirmPassword { get; set; }
    
    
    }
}
