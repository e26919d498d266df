namespace CommonFrontEnd.Model.Trade
{
    /// <summary>
    /// One row of the client-wise and scrip-wise net position details.
    /// </summary>
    public class CWSWDetailPositionModel
    {
    }

    /// <summary>
    /// One client's position in a scrip, as the scrip-wise net position details show it.
    /// </summary>
    public class ScripWiseDetailPositionModel
    {
    }
}
