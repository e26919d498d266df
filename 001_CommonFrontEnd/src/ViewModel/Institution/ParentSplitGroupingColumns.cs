/*
 * Enum of columns for grouping. Each Description attribute holds a display label that can differ
 * from the value name, for example "Broker Name" for MemberName.
 */
using System.ComponentModel;


namespace CommonFrontEnd.ViewModel.Institution
{
    public enum ParentSplitGroupingColumns
    {
        [Description("Scrip ID")]ScripID,
        [Description("B/S")]BuyOrSell,
        [Description("Scheme")]Scheme,
        [Description("Broker Name")]MemberName,
        [Description("Dealer")]OnBehalfDealer,
        [Description("Status")]NewInstructionStatusDescription,

   
    }
}
