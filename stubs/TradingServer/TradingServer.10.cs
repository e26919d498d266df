// Stand-in server (TradingServer.cs): the BOW server's masters. After a BOW logon it sends the
// member's client master (EBowClientUMS) and the clients' participant users
// (EBowParticipantUserMasterUMS), from the BOW clients it holds: the file of TradingServer.ini
// [Files] BowClients, beside the users file, one client a line:
// member,usid,login id,first name,last name,back office id,status,type,created at,flag,admin usid,participants
// where participants are code:exchange:market:flag, separated by ';'.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonFrontEnd.Model.ETIMessageStructure;

namespace TradingServer
{
    public class BowClient
    {
        public int MemberId;
        public EBowClientDetailsUMS Client;
        public List<EBowParticipantUserMasterDetailsUMS> Participants = new List<EBowParticipantUserMasterDetailsUMS>();
    }

    public partial class TradingServer
    {
        private List<BowClient> _bowClients;

        /// <summary>
        /// The clients of the BOW members, read from the BOW clients file when first asked for.
        /// </summary>
        public List<BowClient> BowClients
        {
            get
            {
                lock (Users)
                {
                    if (_bowClients == null)
                        _bowClients = ReadBowClients(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_usersFile)), Setting("Files.BowClients", "bow_clients.txt")));
                    return _bowClients;
                }
            }
        }

        private static List<BowClient> ReadBowClients(string file)
        {
            var clients = new List<BowClient>();
            if (!File.Exists(file))
                return clients;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim() == "" || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',').Select(x => x.Trim()).ToArray();
                var client = new BowClient
                {
                    MemberId = int.Parse(f[0]),
                    Client = new EBowClientDetailsUMS { USID = long.Parse(f[1]), LoginId = f[2], FirstName = f[3], LastName = f[4], BackOfficeId = f[5], Status = f[6], Type = f[7], CreatedAt = f[8], Flag = f[9], AdminUsId = f[10] }
                };
                foreach (string participant in f[11].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = participant.Split(':');
                    client.Participants.Add(new EBowParticipantUserMasterDetailsUMS { ParticipantCode = p[0], ExchangeID = int.Parse(p[1]), MarketID = int.Parse(p[2]), ClientID = f[2], Flag = p[3] });
                }
                clients.Add(client);
            }
            return clients;
        }

        /// <summary>
        /// Sends the logged-on BOW member's client master and participant users.
        /// </summary>
        private void SendBowMasters(Session session)
        {
            List<BowClient> clients;
            lock (Users)
                clients = BowClients.Where(c => c.MemberId == session.MemberId).ToList();
            session.Send(new EBowClientUMS { NoOfRecords = (uint)clients.Count, lstEBowClientDetailsUMS = clients.Select(c => (object)c.Client).ToList() }, 0);
            List<object> participants = clients.SelectMany(c => c.Participants).Cast<object>().ToList();
            session.Send(new EBowParticipantUserMasterUMS { NoOfRecords = (uint)participants.Count, lstEBowParticipantUserMasterDetailsUMS = participants }, 0);
        }
    }
}
