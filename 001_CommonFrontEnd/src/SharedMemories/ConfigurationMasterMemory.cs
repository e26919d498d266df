using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using CommonFrontEnd.Model;
using CommonFrontEnd.ViewModel;

namespace CommonFrontEnd.SharedMemories
{
    /// <summary>
    /// The configuration read at start: the saved window positions of Profile/BoltAppSettings.xml,
    /// and from Profile/MessageTypes.ini the model class of each message type the program sends
    /// ([Request]) and receives ([UMS]).
    /// MessageTypes.ini: [Request] id=request model class, [UMS] id=reply or unsolicited model class.
    /// A reply carries the id of its request (1131 ELogonRequest is answered by 1131 ELogonReply),
    /// so the same id stands in both sections; unsolicited messages (1132 ELogOffUMS, 1136
    /// EOTPgenerationUMS) have ids of their own. The ids are the ones the code tests: 1131 the
    /// logon (its tag is kept, LoginProcessor.MapMessageTag), 1025 orders, 1092/1170/1097/1173/1040
    /// order downloads, 1095/1080 trades, 50004 admin trades, 10011/2222/20010 auction; ranges pick
    /// the server: 4000-4999 institution (4010 logon, 4013 logoff as 004's MsgBus), 6000-6999 BOW,
    /// the rest the exchange.
    /// </summary>
    public static class ConfigurationMasterMemory
    {
        public static Dictionary<string, object> ConfigurationDict = new Dictionary<string, object>();
        public static Dictionary<long, Type> RequestDict = new Dictionary<long, Type>();
        public static Dictionary<long, Type> UmsDict = new Dictionary<long, Type>();

        public static void ReadConfigurations(string profileFolder)
        {
            string settingsFile = Path.Combine(profileFolder, "BoltAppSettings.xml");
            if (File.Exists(settingsFile))
            {
                using (var stream = File.OpenRead(settingsFile))
                {
                    var settings = (BoltAppSettings)new XmlSerializer(typeof(BoltAppSettings)).Deserialize(stream);
                    ConfigurationDict["WindowsPosition"] = settings.WindowsPosition;
                }
            }

            var messageTypes = new IniParser(Path.Combine(profileFolder, "MessageTypes.ini"));
            var models = typeof(ConfigurationMasterMemory).Assembly.GetTypes().GroupBy(x => x.Name).ToDictionary(x => x.Key, x => x.First());
            ReadMessageTypes(messageTypes, "Request", models, RequestDict);
            ReadMessageTypes(messageTypes, "UMS", models, UmsDict);
        }

        private static void ReadMessageTypes(IniParser messageTypes, string section, Dictionary<string, Type> models, Dictionary<long, Type> dict)
        {
            foreach (var entry in messageTypes.GetSettings(section))
            {
                Type model;
                if (models.TryGetValue(entry.Value, out model))
                    dict[Convert.ToInt64(entry.Key)] = model;
            }
        }
    }
}
