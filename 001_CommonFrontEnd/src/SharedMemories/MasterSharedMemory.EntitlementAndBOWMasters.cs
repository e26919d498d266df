using CommonFrontEnd.Common;
using CommonFrontEnd.Model.Admin;
using CommonFrontEnd.Model.ETIMessageStructure;
using CommonFrontEnd.Model.Profiling;
using CommonFrontEnd.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The entitlement masters of the admin: traders, clients and scrip blocks, read from the
    /// entitlement file (Export\TraderClient.zalvitro, written by UploadGenerateVM.GenerateBinaryFile)
    /// and from the client list the client master keeps (Profile\NewClientList.zalvitro, written by
    /// ClientMasterVM.UploadInLocalFile). The BOW masters, from the BOW server.
    /// </summary>
    public static partial class MasterSharedMemory
    {
        public static string TraderClientFile { get { return Directory.GetCurrentDirectory() + @"\Export\TraderClient.zalvitro"; } }
        public static string NewClientListFile { get { return Directory.GetCurrentDirectory() + "\\Profile\\NewClientList.zalvitro"; } }

        /// <summary>
        /// Reads the entitlement file, then the client list when there is one (it holds the
        /// clients edited since the file was made). Called when the trader entitlement wizard opens.
        /// </summary>
        public static void LoadEntitlementMasters()
        {
            try
            {
                if (File.Exists(TraderClientFile))
                    ReadTraderClientFile(TraderClientFile);
                if (File.Exists(NewClientListFile))
                    ReadNewClientList(NewClientListFile);
            }
            catch (Exception ex)
            {
                ExceptionUtility.LogError(ex);
            }
        }

        /// <summary>
        /// The layout GenerateBinaryFile writes: expiry date (8 chars), grace period (Int32),
        /// creation date (8), version (20), the three counts, then the trader, client and scrip
        /// records. The masters are replaced by the file's records.
        /// </summary>
        public static void ReadTraderClientFile(string path)
        {
            using (BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                FileExpiryDate = Text(reader, 8);
                GracePeriod = reader.ReadInt32();
                Text(reader, 8);
                Version = Text(reader, 20);
                int traderCount = reader.ReadInt32();
                int clientCount = reader.ReadInt32();
                int scripCount = reader.ReadInt32();

                objTraderEntitlementDictBase.Clear();
                for (int i = 0; i < traderCount; i++)
                {
                    TraderEntitlementModel trader = new TraderEntitlementModel();
                    trader.Branch = Text(reader, 30).ToUpper();
                    trader.TraderGroup = Text(reader, 30).ToUpper();
                    trader.TraderIdSort = reader.ReadInt32();
                    trader.TraderId = trader.TraderIdSort.ToString();
                    int rights;
                    if (int.TryParse(new string(reader.ReadChars(3)), out rights) && rights >= 0 && rights <= 8)
                    {
                        trader.ClientView = ClientViews[rights / 3];
                        trader.OrderRights = OrderRights[rights % 3];
                    }
                    char view = reader.ReadChar();
                    trader.ClientViewAT = view == 'A' || view == 'a' ? "All Clients" : view == 'T' || view == 't' ? "Only Mapped Clients" : "";
                    int flags = reader.ReadInt32();
                    trader.FourLAllow = (flags & 1) != 1;
                    trader.SixLAllow = (flags & 4) != 4;
                    trader.filler = ((flags & 16) != 16).ToString();
                    trader.AuctionAllow = (flags & 64) != 64;
                    trader.BlockDealAllow = (flags & 256) != 256;
                    trader.ODDlotAllow = (flags & 1024) != 1024;
                    trader.InstTradingAllow = (flags & 4096) != 4096;
                    trader.NotApplicable = (flags & 16384) != 16384;
                    objTraderEntitlementDictBase[trader.TraderIdSort] = trader;
                }

                objClientEntitlementDictBase.Clear();
                for (int i = 0; i < clientCount; i++)
                {
                    ClientEntitlementModel client = ReadClient(reader);
                    reader.ReadInt32();
                    objClientEntitlementDictBase[client.ClientID] = client;
                }

                objScripEntitlementDictBase.Clear();
                for (int i = 0; i < scripCount; i++)
                {
                    ScripEntitlementModel scrip = new ScripEntitlementModel();
                    scrip.level = Text(reader, 10);
                    scrip.name = Text(reader, 30);
                    scrip.isMemberLevelApply = Convert.ToBoolean(reader.ReadInt32());
                    scrip.BlockedScripList = List(Text(reader, 8000));
                    scrip.groupBlock = List(Text(reader, 55));
                    scrip.allowScrips = List(Text(reader, 200));
                    int flags = reader.ReadInt32();
                    scrip.GSM0Block = (flags & 0x00000002) != 0;
                    scrip.GSM1Block = (flags & 0x00000008) != 0;
                    scrip.GSM2Block = (flags & 0x00000020) != 0;
                    scrip.GSM3Block = (flags & 0x00000080) != 0;
                    scrip.GSM4Block = (flags & 0x00000200) != 0;
                    scrip.GSM5Block = (flags & 0x00000800) != 0;
                    scrip.GSM6Block = (flags & 0x00002000) != 0;
                    scrip.SMS1Block = (flags & 0x00008000) != 0;
                    scrip.ASM_LT1Block = (flags & 0x00020000) != 0;
                    scrip.ASM_LT2Block = (flags & 0x00080000) != 0;
                    scrip.IRP0Block = (flags & 0x00200000) != 0;
                    scrip.IRP1Block = (flags & 0x00800000) != 0;
                    scrip.IRP2Block = (flags & 0x02000000) != 0;
                    scrip.ASM_ST1Block = (flags & 0x04000000) != 0;
                    scrip.ASM_ST2Block = (flags & 0x08000000) != 0;
                    scrip.ASM_LT3Block = (flags & 0x10000000) != 0;
                    scrip.ASM_LT4Block = (flags & 0x20000000) != 0;
                    int id;
                    if (int.TryParse(scrip.name, out id))
                        objScripEntitlementDictBase[new KeyValuePair<string, int>(scrip.level.ToUpper(), id)] = scrip;
                }
            }
        }

        /// <summary>
        /// The layout UploadInLocalFile writes: the count, then each client followed by 42 chars of
        /// filler. The client master is replaced by the file's clients.
        /// </summary>
        public static void ReadNewClientList(string path)
        {
            using (BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                int count = reader.ReadInt32();
                objClientEntitlementDictBase.Clear();
                for (int i = 0; i < count; i++)
                {
                    ClientEntitlementModel client = ReadClient(reader);
                    reader.ReadChars(42);
                    objClientEntitlementDictBase[client.ClientID] = client;
                }
            }
        }

        /// <summary>
        /// After an upload: a generated file (e = 1) gives the client master its new version in
        /// Tws.ini [Client Master], which the next generation counts on from.
        /// </summary>
        public static void UpdateVersion(short e)
        {
            if (e != 1 || string.IsNullOrEmpty(Version))
                return;
            MainWindowVM.parser.AddSetting("Client Master", "Version", Version);
            MainWindowVM.parser.SaveSettings(MainWindowVM.TwsINIPath.ToString());
        }

        /// <summary>
        /// A batch of the BOW server's client master: each client is kept by its USID, with its
        /// status and type codes as sent (1 active, 2 inactive, 3 suspended; 1 normal, 2 dealer,
        /// 3 administrator, 4 NRI), which the BOW Client Master window names.
        /// </summary>
        public static void ReadBowClientMaster(EBowClientUMS ums)
        {
            if (ums.lstEBowClientDetailsUMS == null)
                return;
            lock (objBOWClientMasterDictBase)
            {
                foreach (EBowClientDetailsUMS client in ums.lstEBowClientDetailsUMS)
                {
                    objBOWClientMasterDictBase[client.USID] = new BowClientProfilingModel
                    {
                        USID = client.USID,
                        FirstName = client.FirstName,
                        LastName = client.LastName,
                        LoginId = client.LoginId,
                        FullLoginId = client.LoginId,
                        BackOfficeId = client.BackOfficeId,
                        Status = client.Status,
                        Type = client.Type,
                        CreatedAt = client.CreatedAt,
                        Flag = string.IsNullOrEmpty(client.Flag) ? '\0' : client.Flag[0],
                        AdminUsId = client.AdminUsId
                    };
                }
            }
        }

        /// <summary>
        /// A batch of the BOW server's participant users: one a client, exchange and market.
        /// </summary>
        public static void ReadBowParticipantUserMaster(EBowParticipantUserMasterUMS ums)
        {
            if (ums.lstEBowParticipantUserMasterDetailsUMS == null)
                return;
            lock (objBowParticipantUserMaster)
            {
                foreach (EBowParticipantUserMasterDetailsUMS user in ums.lstEBowParticipantUserMasterDetailsUMS)
                {
                    objBowParticipantUserMaster.RemoveAll(x => x.ClientID == user.ClientID && x.ExchangeID == user.ExchangeID && x.MarketID == user.MarketID);
                    objBowParticipantUserMaster.Add(new BowParticipantUserModel { ParticipantCode = user.ParticipantCode, ExchangeID = user.ExchangeID, MarketID = user.MarketID, ClientID = user.ClientID, Flag = user.Flag });
                }
            }
        }

        private static readonly string[] ClientViews = { "Only Admin Clients", "Admin + Trader Profiled", "Only Trader Profiled" };
        private static readonly string[] OrderRights = { "Warning", "Not Allowed", "No Restriction" };
        private static readonly string[] ClientStatuses = { "Active", "Debarred", "Inactive", "Only HO Allowed", "Only Sell Allowed" };

        private static ClientEntitlementModel ReadClient(BinaryReader reader)
        {
            ClientEntitlementModel client = new ClientEntitlementModel();
            client.ClientID = Text(reader, 12).ToUpper();
            client.FNAme = Text(reader, 21).ToUpper();
            client.LName = Text(reader, 20).ToUpper();
            client.Clienttype = Text(reader, 8).ToUpper();
            char status = reader.ReadChar();
            client.Status = status >= '1' && status <= '5' ? ClientStatuses[status - '1'] : "Not Assigned";
            client.Mobile = Text(reader, 15);
            client.EmailAdress = Text(reader, 51);
            client.Mappedtraders = Text(reader, 500);
            return client;
        }

        private static string Text(BinaryReader reader, int length)
        {
            return new string(reader.ReadChars(length)).Replace("\0", "");
        }

        private static List<string> List(string joined)
        {
            return joined.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
