using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonFrontEnd.Model.Trade;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.Tests.Servers;
using CommonFrontEnd.ViewModel;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Trades
{
    /// <summary>
    /// Rows of the trade file and of the net position file as the save windows write them
    /// (their ColumnsWriting, column by column). The windows' own save methods read the trades
    /// window's filter boxes and a save dialog, which can't be made here.
    /// </summary>
    [Collection("Servers")]
    public class TradeFileTests
    {
        private static string Row(Type writer, object row, string columns, string separator, string format, bool lastWithoutSeparator)
        {
            MethodInfo columnsWriting = writer.GetMethod("ColumnsWriting", BindingFlags.NonPublic | BindingFlags.Static);
            string[] names = columns.Split('|');
            using (var stream = new MemoryStream())
            {
                using (var text = new StreamWriter(stream))
                {
                    for (int i = 0; i < names.Length; i++)
                        columnsWriting.Invoke(null, new object[] { text, names, row, i, lastWithoutSeparator && i == names.Length - 1 ? "" : separator, format });
                }
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        [Fact]
        public void ATradeIsWrittenInTheProfilesColumnsAndTheBRFormatAndItsPositionInThePositionFile()
        {
            using (var session = TradeBookTests.LoggedOn(1, "Pass@123", "Trader"))
            {
                session.Server.RecordTrade(1001, 1, TradeBookTests.Trade(7701, "B", 12, 150025, "FILE1"));
                TradeUMS trade = TradeBookTests.Stored("500010_7701_B");

                // BR: no separator after the last column; the trader's own id; the date turned round with '/'.
                string[] date = trade.DateOnly.Split('-');
                string row = Row(typeof(CustomFileSaveSettingViewModel), trade, "Trader Id|Buy/Sell|Scrip Code|Scrip Id|Quantity|Rate|Client Id|Trade Id|Date|Filler1", "|", "BRFormat", true);
                Assert.Equal(string.Format("1|B|500010|HDFC|12|150025|FILE1|7701|{0}/{1}/{2}|0", date[2], date[1], date[0]), row);
                // The profile's columns (Profile/CustomizeColumn.ini [Trade] CustomColumnList, comma
                // format): a separator after each column.
                string columns = MainWindowVM.parserCustColFile.GetSetting("Trade", "CustomColumnList");
                Assert.Equal("True", MainWindowVM.parserCustColFile.GetSetting("Trade", "IsCommaFormat"));
                Assert.Equal(string.Format("1,B,HDFC,500010,12,150025,FILE1,{0},{1}/{2}/{3},{4},7701,{5},", trade.TimeOnly, date[2], date[1], date[0], trade.OrderID, trade.ClientType),
                    Row(typeof(CustomFileSaveSettingViewModel), trade, columns, ",", "Comma", false));
                // BRQ turns the date round with '-'.
                Assert.Equal(string.Format("{0}-{1}-{2},", date[2], date[1], date[0]), Row(typeof(CustomFileSaveSettingViewModel), trade, "Date", ",", "BRQFormat", false));

                // The position file, kept as the trade is stored (no details window opened): the
                // client's row, comma format.
                CWSWDetailPositionModel position = MemoryManager.ClientScripDetNetPosConDict.Values.Single(x => x.ClientID == "FILE1");
                Assert.Equal("FILE1,500010,HDFC,12,0,1500.25,18003.00,",
                    Row(typeof(CustomNetPositionSaveVM), position, "Client Id|Scrip Code|Scrip Id|BuyQty|SellQty|AvgBuyRate|AvgBuyValue", ",", "Comma", false));
            }
        }
    }
}
