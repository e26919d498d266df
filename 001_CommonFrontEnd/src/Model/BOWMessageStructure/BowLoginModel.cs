/*
 * Internal class holding only the UserType enum, whose members take the default values 0, 1 and 2.
 */
namespace CommonFrontEnd.Model.BOWMessageStructure
{
    internal class BowLoginModel
    {
        public enum UserType
        {
            INST,
            ZALVITRO,
            ZALVITRO_BOW
        }
    }
}
