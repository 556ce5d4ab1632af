/*
 * Pairs a numeric teaming mode with an alternate string form; the constructor copies both values
 * into public fields, which stay writable afterward.
 */
using System.Security.Principal;
using System.Net.Sockets;
using Intel.PROSet.CommonInterface;

namespace Intel.PowerShell.Network
{
    /// <summary>
    /// Used for teaming mode
    /// </summary>
    public class TeamMode
    {
        public uint TeamModeInt = 0;
        public string TeamModeAltString = "";

        public TeamMode(uint TeamModeInt, string TeamModeAltString)
        {
            this.TeamModeInt = TeamModeInt;
            this.TeamModeAltString = TeamModeAltString;
        }
    }
}
