// Stand-in for CSLA .NET (Csla): the data portal, run in process: it executes a command and hands it back; written
// from its callers.
namespace Csla
{
    public static class DataPortal
    {
        /// <summary>Runs the command's DataPortal_Execute and returns the command.</summary>
        public static T Execute<T>(T command) where T : CommandBase
        {
            command.RunOnPortal();
            return command;
        }
    }
}
