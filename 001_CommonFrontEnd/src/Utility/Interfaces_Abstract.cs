namespace CommonFrontEnd.Utility.Interfaces_Abstract
{
    /// <summary>
    /// What DBProviderFactory hands out.
    /// </summary>
    public interface IDBProvider
    {
    }
}

namespace CommonFrontEnd.Utility.DBProvider
{
    /// <summary>
    /// The placeholder DBProviderFactory returns for a name it does not know.
    /// </summary>
    internal class UnknownDBProvider : Interfaces_Abstract.IDBProvider
    {
    }
}

namespace CommonFrontEnd.Utility
{
    /// <summary>
    /// What IScripFactory hands out; it registers every type of the assembly that implements it.
    /// </summary>
    public interface IScript
    {
    }
}

namespace CommonFrontEnd.Utility.Entity
{
    /// <summary>
    /// The placeholder IScripFactory returns for a name it does not know.
    /// </summary>
    public class UnknownScrip : IScript
    {
    }
}
