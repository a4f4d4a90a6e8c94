// Stand-in for the mount: its settings, kept in memory, as the driver reaches them through
// Action (the property table) and CommandString (the network commands).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ASCOM.tenmicron_mount
{
    public class SimulatedMount
    {
        /// <summary>
        /// How many properties one ReadProperties call reads, as a slow serial line would.
        /// </summary>
        private const int properties_read_per_call = 8;

        /// <summary>
        /// Each property as the mount reports it: name, type code, "W" or "R", value, and the
        /// fields that follow for its type.
        /// </summary>
        private List<string[]> properties = new string[]
        {
            "Dual tracking,1,W,1",
            "Refraction correction,1,W,0",
            "Tracking speed,2,W,0,3,Sidereal,Lunar,Solar",
            "Slew settle time (s),3,W,3,0,0,30",
            "Dome radius (m),3,W,1.50,2,0.5,10",
            "Site latitude,4,W,163815.5,1,0,2,-324000,324000",
            "Site longitude,4,W,-4500,0,0,2,-648000,648000",
            "Timezone,4,W,60,0,5,6,-720,840",
            "Site name,5,W,Backyard,1,16,ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 -.",
            "Firmware version,5,R,3.1.4,1,16,0123456789.",
            "User object database,6,W,.objects",
            "PEC correction data,6,R,.pec",
            "Dome controller address,7,W,192.0.2.20",
            "Dome controller netmask,8,W,255.255.255.0",
        }.Select(line => line.Split(',')).ToList();
        private List<string> unread = new List<string>();
        private Queue<string> read = new Queue<string>();
        private Dictionary<string, byte[]> binary_data = new Dictionary<string, byte[]>
        {
            { "User object database", Encoding.ASCII.GetBytes("M31 00:42:44 +41:16:09\nM42 05:35:17 -05:23:28\n") },
            { "PEC correction data", new byte[] { 0, 3, 5, 3, 0, 253, 251, 253 } },
        };

        // ip, mask, gateway, and "D" for DHCP or "S" for a static address.
        private string[] lan = { "192.0.2.10", "255.255.255.0", "192.0.2.1", "S" };
        private string[] wlan = { "192.0.2.30", "255.255.255.0", "192.0.2.1", "D" };
        // ESSID and key escaped as they are sent, and the security, WEP or WPA.
        private string[] wireless = { "Observatory", "WPA", "" };
        private string[] networks_in_range = { "2Observatory", "wDome", "oGuest", "1Workshop" };
        private bool scanned = false;

        public string Action(string name, string parameters)
        {
            string[] fields = parameters.Split(new char[] { ',' }, 2);
            switch (name)
            {
                case "ResetProperties":
                    unread = properties.Select(property => property[0]).ToList();
                    read.Clear();
                    return "";
                case "HasProperties":
                case "HasLANConfig":
                case "HasWLANConfig":
                    return "1";
                case "ReadProperties":
                    for (int i = 0; i < properties_read_per_call && unread.Count > 0; i++)
                    {
                        read.Enqueue(unread[0]);
                        unread.RemoveAt(0);
                    }
                    return unread.Count == 0 ? "1" : "0";
                case "GetNextProperty":
                    return read.Count == 0 ? "" : string.Join(",", Find(read.Dequeue()));
                case "SetProperty":
                    return SetProperty(fields[0], fields.Length > 1 ? fields[1] : "");
                case "GetBinaryProperty":
                    return binary_data.ContainsKey(parameters) ? "1," + Convert.ToBase64String(binary_data[parameters]) : "0";
                case "SetBinaryProperty":
                    if (fields.Length < 2 || !binary_data.ContainsKey(fields[0]))
                    {
                        return "0";
                    }
                    binary_data[fields[0]] = Convert.FromBase64String(fields[1]);
                    return "1";
                case "GetConnectedMountName":
                    return "Simulated mount";
                case "GetConnectedVersion":
                    return Find("Firmware version")[3];
            }
            throw new DriverException("Action " + name + " is not supported");
        }

        /// <summary>
        /// A property that is set is read again, so the program shows the mount's new value.
        /// </summary>
        private string SetProperty(string name, string value)
        {
            string[] property = Find(name);
            if (property == null || property[2] != "W" || property[1] == "6")
            {
                return "0";
            }
            property[3] = value;
            if (!unread.Contains(name))
            {
                unread.Add(name);
            }
            return "1";
        }

        private string[] Find(string name)
        {
            return properties.Find(property => property[0] == name);
        }

        public string CommandString(string command)
        {
            string[] fields = command.Split(',');
            switch (fields[0])
            {
                case "GIP":
                    return string.Join(",", lan);
                case "SIP1":
                    lan[3] = "D";
                    return "1#";
                case "SIP0":
                    return StoreAddress(lan, fields.Skip(1).ToArray(), 3);
                case "GWID":
                    return wireless[0];
                case "GIPW":
                    return string.Join(",", wlan);
                case "SWRL1":
                case "SWRL0":
                    // Only SWRL0 may end in "DHCP"; SWRL1 sends ip and mask, SWRL0 ip, mask and
                    // gateway.
                    string reply = "1#";
                    if (fields.Length == 5 && fields[4] == "DHCP")
                    {
                        wlan[3] = "D";
                    }
                    else
                    {
                        reply = StoreAddress(wlan, fields.Skip(4).ToArray(), fields[0] == "SWRL1" ? 2 : 3);
                    }
                    if (reply == "1#")
                    {
                        Array.Copy(fields, 1, wireless, 0, 3);
                    }
                    return reply;
                case "GWRSC":
                    scanned = true;
                    return "1#";
                case "GWRAP2":
                    return scanned ? "2" + string.Join(",", networks_in_range) + "#" : "0#";
            }
            throw new DriverException("Command " + command + " is not supported");
        }

        /// <summary>
        /// Sets a static address from count IPv4 values (ip, mask and, when 3, gateway).
        /// </summary>
        private string StoreAddress(string[] target, string[] values, int count)
        {
            IPAddress address;
            if (values.Length != count || !values.All(v => v.Split('.').Length == 4 && IPAddress.TryParse(v, out address) && address.AddressFamily == AddressFamily.InterNetwork))
            {
                return "0#";
            }
            values.CopyTo(target, 0);
            target[3] = "S";
            return "1#";
        }
    }
}
