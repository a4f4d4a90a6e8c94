using System;
using System.Linq;
using ASCOM.DeviceInterface;

namespace ASCOM.tenmicron_mount.auxiliary
{
    /// <summary>
    /// The program's link to the mount's property table. Every member passes through one driver
    /// Action named after it. Replies "1" and "0" mean true and false, and binary data travels as
    /// Base64 because Action carries only strings.
    /// </summary>
    public class AccessProprietarycylaViaThroughAction
    {
        private ITelescopeV3 scope;

        public AccessProprietarycylaViaThroughAction(ITelescopeV3 scope)
        {
            this.scope = scope;
        }

        private bool ActionSucceeds(string name, string parameters)
        {
            return scope.Action(name, parameters) == "1";
        }

        public void ResetProperties()
        {
            scope.Action("ResetProperties", "");
        }

        public bool HasProperties()
        {
            return ActionSucceeds("HasProperties", "");
        }

        /// <summary>
        /// Reads more properties from the mount. True once every property has been read.
        /// </summary>
        public bool ReadProperties()
        {
            return ActionSucceeds("ReadProperties", "");
        }

        /// <summary>
        /// The reply is "name,type,W or R,value,...", or "" when no read or changed property is
        /// left. The fields after the name are returned and name is "" when none is left.
        /// </summary>
        public string[] GetNextProperty(out string name)
        {
            string[] fields = scope.Action("GetNextProperty", "").Split(new char[] { ',' });
            name = fields[0];
            return fields.Skip(1).ToArray();
        }

        public bool SetProperty(string name, string parameters)
        {
            return ActionSucceeds("SetProperty", name + "," + parameters);
        }

        /// <summary>
        /// The reply is "1," and the Base64 data, or "0" when the mount refuses.
        /// </summary>
        public bool GetBinaryProperty(string name, out byte[] content)
        {
            string reply = scope.Action("GetBinaryProperty", name);
            if (!reply.StartsWith("1,"))
            {
                content = new byte[0];
                return false;
            }
            content = Convert.FromBase64String(reply.Substring(2));
            return true;
        }

        public bool SetBinaryProperty(string name, byte[] content)
        {
            return ActionSucceeds("SetBinaryProperty", name + "," + Convert.ToBase64String(content));
        }

        public string GetConnectedMountName()
        {
            return scope.Action("GetConnectedMountName", "");
        }

        public string GetConnectedVersion()
        {
            return scope.Action("GetConnectedVersion", "");
        }

        public string GetConnectedPortName()
        {
            return scope.Action("GetConnectedPortName", "");
        }

        public bool HasLANConfig()
        {
            return ActionSucceeds("HasLANConfig", "");
        }

        public bool HasWLANConfig()
        {
            return ActionSucceeds("HasWLANConfig", "");
        }
    }
}
