// Stand-in for the ASCOM Platform's ITelescopeV3, with only the members the program calls.
namespace ASCOM.DeviceInterface
{
    public interface ITelescopeV3
    {
        bool Connected { get; set; }
        void SetupDialog();
        string CommandString(string command, bool raw);
        string Action(string actionName, string actionParameters);
    }
}
