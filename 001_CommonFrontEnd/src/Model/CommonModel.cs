/*
 * Declares CommonModel, an empty class with no fields, properties or methods.
 */
using System.Windows.Forms;

namespace CommonFrontEnd.Model
{
    public class CommonModel
    {      
    }      
}
