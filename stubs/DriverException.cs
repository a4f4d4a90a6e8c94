// Stand-in for the ASCOM Platform's DriverException: no registry serves the ASCOM Platform.
using System;

namespace ASCOM
{
    public class DriverException : Exception
    {
        public DriverException(string message) : base(message)
        {
        }
    }
}
