/*
 * Supplies upper-case column name strings for shared use inside the assembly, each built from the
 * nameof of its own field, so the text follows the field if it is renamed.
 */
using System;

namespace CommonFrontEnd.Utility.Factory
{
    internal class BaseColumnNames
    {
        #region Public Properties
        /// <summary>
        /// nameof gives the identifier text, so ID stays "ID" while a multi-word name such as
        /// DisplayExpiryDate becomes "DISPLAYEXPIRYDATE" with no separators.
        /// </summary>
        internal static string ID = nameof(ID).ToUpper();
        internal static string Token = nameof(Token).ToUpper();
        internal static string ISIN = nameof(ISIN).ToUpper();
        internal static string Symbol = nameof(Symbol).ToUpper();
        internal static string Series = nameof(Series).ToUpper();
        internal static string Group = nameof(Group).ToUpper();
        internal static string InstrumentName = nameof(InstrumentName).ToUpper();
        internal static string ExpiryDate = nameof(ExpiryDate).ToUpper();
        internal static string StrikePrice = nameof(StrikePrice).ToUpper();
        internal static string OptionType = nameof(OptionType).ToUpper();
        internal static string DisplayExpiryDate = nameof(DisplayExpiryDate).ToUpper();
        internal static string BoardLotQuantity = nameof(BoardLotQuantity).ToUpper();
        internal static string TickSize = nameof(TickSize).ToUpper();
        internal static string Name = nameof(Name).ToUpper();
        internal static string CompanyName = nameof(CompanyName).ToUpper();
        internal static string ProductType = nameof(ProductType).ToUpper();
        internal static string SequenceID = nameof(SequenceID).ToUpper();
        #endregion
    }
}
