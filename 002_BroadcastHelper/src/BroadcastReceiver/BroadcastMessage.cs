/*
 * Writes and reads the binary broadcast messages with BinaryWriter and BinaryReader. Frame writes
 * a placeholder length, the 2-byte message type and the body into a buffer. It then overwrites the
 * first four bytes with the length of everything after them. Each message class's Write builds its
 * body through Frame. Each Read takes a reader already past the type and must read the fields in
 * exactly the order and width its Write wrote them, because nothing in the body marks where a
 * field starts.
 */
using System.IO;
using System.Text;

namespace BroadcastReceiver
{
    /// <summary>
    /// The broadcast feed's frames: a 4-byte little-endian length, then the body, which starts with
    /// a 2-byte message type. Rates are whole paise (10^-4 rupee for currency); times are hour,
    /// minute, second.
    /// </summary>
    public static class BroadcastMessage
    {
        /// <summary>
        /// Type codes that Frame writes right after the length; each message class below uses one
        /// of them.
        /// </summary>
        public const short MarketPicture = 2020;
        public const short Index = 2012;
        public const short Session = 2002;
        public const short News = 2013;
        public const short OpenInterest = 2015;
        public const short VarPercentage = 2016;
        public const short RBIReferenceRate = 2017;
        public const short Bulletin = 2018;

        public static byte[] Frame(short messageType, System.Action<BinaryWriter> body)
        {
            MemoryStream stream = new MemoryStream();
            // Strings are written length-prefixed in UTF-8 and chars as their UTF-8 bytes, so
            // ReadString and ReadChar need a reader using the same encoding.
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
            // Placeholder for the length, patched once the body is known.
            writer.Write(0);
            writer.Write(messageType);
            body(writer);
            writer.Flush();
            byte[] frame = stream.ToArray();
            // The length counts the type and the body but not itself. A bulletin with text "Hi" is
            // 2 type + 6 time + 1 prefix + 2 text = 11 bytes, written as 11 at the front of a
            // 15-byte frame.
            System.BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            return frame;
        }

        /// <summary>
        /// Writes the fixed fields, then the number of best-five levels as a short, then 40 bytes
        /// per level. Segment, the indicative equilibrium, cancelled quantities and the OI fields
        /// are not carried, so ReadMarketPicture returns them at their defaults.
        /// </summary>
        public static byte[] WriteMarketPicture(ScripDetails s)
        {
            return Frame(MarketPicture, w =>
            {
                w.Write(s.ScripCode_l); w.Write(s.OpenRate_l); w.Write(s.PrevClosePrice_l); w.Write(s.HighRate_l);
                w.Write(s.LowRate_l); w.Write(s.CloseRate_l); w.Write(s.LastTradeRate_l); w.Write(s.LastTradeQty_l);
                w.Write(s.WtAvgRate_l); w.Write(s.NoOfTrades_l); w.Write(s.TradedVolume_l); w.Write(s.TradedValue_l);
                w.Write(s.TotBuyQty_l); w.Write(s.TotSellQty_l); w.Write(s.LowerCktLmt_l); w.Write(s.UpperCktLmt_l);
                w.Write(s.LTP_HH_s); w.Write(s.LTP_MM_s); w.Write(s.LTP_SS_s); w.Write(s.SessionNo_s);
                w.Write((short)s.Det.Length);
                foreach (BestFive b in s.Det)
                {
                    w.Write(b.BuyRate_l); w.Write(b.BuyQty_l); w.Write(b.NoOfBidBuy_l);
                    w.Write(b.SellRate_l); w.Write(b.SellQty_l); w.Write(b.NoOfBidSell_l);
                }
            });
        }

        /// <summary>
        /// Mirrors WriteMarketPicture field for field; the rates are 4-byte reads and the
        /// quantities, trade counts, volume and value are 8-byte reads.
        /// </summary>
        public static ScripDetails ReadMarketPicture(BinaryReader r)
        {
            ScripDetails s = new ScripDetails();
            s.ScripCode_l = r.ReadInt32(); s.OpenRate_l = r.ReadInt32(); s.PrevClosePrice_l = r.ReadInt32(); s.HighRate_l = r.ReadInt32();
            s.LowRate_l = r.ReadInt32(); s.CloseRate_l = r.ReadInt32(); s.LastTradeRate_l = r.ReadInt32(); s.LastTradeQty_l = r.ReadInt64();
            s.WtAvgRate_l = r.ReadInt32(); s.NoOfTrades_l = r.ReadInt64(); s.TradedVolume_l = r.ReadInt64(); s.TradedValue_l = r.ReadInt64();
            s.TotBuyQty_l = r.ReadInt64(); s.TotSellQty_l = r.ReadInt64(); s.LowerCktLmt_l = r.ReadInt32(); s.UpperCktLmt_l = r.ReadInt32();
            s.LTP_HH_s = r.ReadInt16(); s.LTP_MM_s = r.ReadInt16(); s.LTP_SS_s = r.ReadInt16(); s.SessionNo_s = r.ReadInt16();
            // The level count comes from the stream; a negative short makes this array creation
            // throw OverflowException.
            s.Det = new BestFive[r.ReadInt16()];
            for (int i = 0; i < s.Det.Length; i++)
            {
                BestFive b = new BestFive();
                b.BuyRate_l = r.ReadInt32(); b.BuyQty_l = r.ReadInt64(); b.NoOfBidBuy_l = r.ReadInt64();
                b.SellRate_l = r.ReadInt32(); b.SellQty_l = r.ReadInt64(); b.NoOfBidSell_l = r.ReadInt64();
                s.Det[i] = b;
            }
            // A new ScripDetails has this flag false, so only pictures read from the broadcast
            // carry true.
            s.HasBroadcastCome = true;
            return s;
        }
    }

    /// <summary>
    /// One index value of the index broadcast.
    /// </summary>
    public class IndexBroadcast
    {
        public int IndexCode;
        public int IndexValue;
        public int IndexHigh;
        public int IndexLow;
        public int IndexOpen;
        public int PreviousIndexClose;
        public short Session;
        public short Hour;
        public short Minute;
        public short Second;

        /// <summary>
        /// The body is six ints and then four shorts, 32 bytes after the type.
        /// </summary>
        public byte[] Write()
        {
            return BroadcastMessage.Frame(BroadcastMessage.Index, w =>
            {
                w.Write(IndexCode); w.Write(IndexValue); w.Write(IndexHigh); w.Write(IndexLow); w.Write(IndexOpen);
                w.Write(PreviousIndexClose); w.Write(Session); w.Write(Hour); w.Write(Minute); w.Write(Second);
            });
        }

        public static IndexBroadcast Read(BinaryReader r)
        {
            return new IndexBroadcast
            {
                IndexCode = r.ReadInt32(), IndexValue = r.ReadInt32(), IndexHigh = r.ReadInt32(), IndexLow = r.ReadInt32(),
                IndexOpen = r.ReadInt32(), PreviousIndexClose = r.ReadInt32(), Session = r.ReadInt16(),
                Hour = r.ReadInt16(), Minute = r.ReadInt16(), Second = r.ReadInt16()
            };
        }
    }

    /// <summary>
    /// A change of the market's session; StartEnd is 'S' at its start and 'E' at its end.
    /// </summary>
    public class SessionMessage
    {
        public short ProductId;
        public short MarketType;
        public short SessionNo;
        public char StartEnd;
        public short Hour;
        public short Minute;
        public short Second;

        public byte[] Write()
        {
            return BroadcastMessage.Frame(BroadcastMessage.Session, w =>
            {
                // Under UTF-8 the char StartEnd takes one byte for 'S' or 'E'.
                w.Write(ProductId); w.Write(MarketType); w.Write(SessionNo); w.Write(StartEnd);
                w.Write(Hour); w.Write(Minute); w.Write(Second);
            });
        }

        public static SessionMessage Read(BinaryReader r)
        {
            return new SessionMessage
            {
                ProductId = r.ReadInt16(), MarketType = r.ReadInt16(), SessionNo = r.ReadInt16(), StartEnd = r.ReadChar(),
                Hour = r.ReadInt16(), Minute = r.ReadInt16(), Second = r.ReadInt16()
            };
        }
    }

    /// <summary>
    /// One news headline and the address of its text.
    /// </summary>
    public class NewsBroadcast
    {
        public short Category;
        public long NewsId;
        public string Headline = "";
        public string Url = "";

        public byte[] Write()
        {
            // Headline and Url are length-prefixed strings; with the empty defaults, an unset
            // headline is written as a zero prefix.
            return BroadcastMessage.Frame(BroadcastMessage.News, w => { w.Write(Category); w.Write(NewsId); w.Write(Headline); w.Write(Url); });
        }

        public static NewsBroadcast Read(BinaryReader r)
        {
            return new NewsBroadcast { Category = r.ReadInt16(), NewsId = r.ReadInt64(), Headline = r.ReadString(), Url = r.ReadString() };
        }
    }

    /// <summary>
    /// Open interest of one derivative contract, in contracts and in value (paise).
    /// </summary>
    public class OpenInterestBroadcast
    {
        public int ScripCode;
        public long OI;
        public long OIValue;
        public long ChangeInOI;

        public byte[] Write()
        {
            return BroadcastMessage.Frame(BroadcastMessage.OpenInterest, w => { w.Write(ScripCode); w.Write(OI); w.Write(OIValue); w.Write(ChangeInOI); });
        }

        public static OpenInterestBroadcast Read(BinaryReader r)
        {
            return new OpenInterestBroadcast { ScripCode = r.ReadInt32(), OI = r.ReadInt64(), OIValue = r.ReadInt64(), ChangeInOI = r.ReadInt64() };
        }
    }

    /// <summary>
    /// VaR and extreme-loss margin percentages of one scrip, in hundredths of a percent.
    /// </summary>
    public class VarPercentageMessage
    {
        public int ScripCode;
        public int VarIMPercentage;
        public int ELMPercentage;
        public char Identifier;

        public byte[] Write()
        {
            // The percentages are in hundredths, so 1250 means 12.50%.
            return BroadcastMessage.Frame(BroadcastMessage.VarPercentage, w => { w.Write(ScripCode); w.Write(VarIMPercentage); w.Write(ELMPercentage); w.Write(Identifier); });
        }

        public static VarPercentageMessage Read(BinaryReader r)
        {
            return new VarPercentageMessage { ScripCode = r.ReadInt32(), VarIMPercentage = r.ReadInt32(), ELMPercentage = r.ReadInt32(), Identifier = r.ReadChar() };
        }
    }

    /// <summary>
    /// The RBI reference rate of one currency, in 10^-4 rupee.
    /// </summary>
    public class RBIReferenceRateBroadcast
    {
        public int AssetCode;
        public string AssetId = "";
        /// <summary>
        /// Price is in 10^-4 rupee, so 832150 means 83.2150 rupees.
        /// </summary>
        public long Price;
        public string Date = "";

        public byte[] Write()
        {
            return BroadcastMessage.Frame(BroadcastMessage.RBIReferenceRate, w => { w.Write(AssetCode); w.Write(AssetId); w.Write(Price); w.Write(Date); });
        }

        public static RBIReferenceRateBroadcast Read(BinaryReader r)
        {
            return new RBIReferenceRateBroadcast { AssetCode = r.ReadInt32(), AssetId = r.ReadString(), Price = r.ReadInt64(), Date = r.ReadString() };
        }
    }

    /// <summary>
    /// One notice the exchange posts on its bulletin board, with the time it was posted.
    /// </summary>
    public class BulletinBroadcast
    {
        public short Hour;
        public short Minute;
        public short Second;
        public string Text = "";

        public byte[] Write()
        {
            return BroadcastMessage.Frame(BroadcastMessage.Bulletin, w => { w.Write(Hour); w.Write(Minute); w.Write(Second); w.Write(Text); });
        }

        public static BulletinBroadcast Read(BinaryReader r)
        {
            // Text is the only variable-length field here and is read last, after the three fixed
            // shorts.
            return new BulletinBroadcast { Hour = r.ReadInt16(), Minute = r.ReadInt16(), Second = r.ReadInt16(), Text = r.ReadString() };
        }
    }
}
