// Stand-in for ASCOM.DriverAccess.Telescope and the mount's ASCOM driver behind it: there is no
// ASCOM Platform or COM here, so the one driver it knows is created by its ProgID and talks to
// the simulated mount in SimulatedMount.cs over a port chosen in SetupDialog.
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ASCOM.DeviceInterface;
using ASCOM.tenmicron_mount;

namespace ASCOM.DriverAccess
{
    public class Telescope : ITelescopeV3
    {
        private SimulatedMount mount = new SimulatedMount();
        private string port = "COM1";
        private bool connected = false;

        public Telescope(string progId)
        {
            if (progId != "ASCOM.tenmicron_mount.Telescope")
            {
                throw new DriverException("Driver " + progId + " is not installed");
            }
        }

        /// <summary>
        /// Connecting opens the port set in SetupDialog. Only serial port names, "COM" and a
        /// number, can be opened.
        /// </summary>
        public bool Connected
        {
            get
            {
                return connected;
            }
            set
            {
                if (value && !Regex.IsMatch(port, "^COM[0-9]+$"))
                {
                    throw new DriverException("Cannot open port " + port);
                }
                connected = value;
            }
        }

        public void SetupDialog()
        {
            using (SetupDialogForm form = new SetupDialogForm())
            {
                form.textPort.Text = port;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    port = form.textPort.Text.Trim();
                }
            }
        }

        public string CommandString(string command, bool raw)
        {
            CheckConnected();
            return mount.CommandString(command);
        }

        public string Action(string actionName, string actionParameters)
        {
            CheckConnected();
            if (actionName == "GetConnectedPortName")
            {
                return port;
            }
            return mount.Action(actionName, actionParameters);
        }

        private void CheckConnected()
        {
            if (!connected)
            {
                throw new DriverException("Mount not connected");
            }
        }
    }
}
