// Stand-in for CSLA .NET (Csla): CommandBase, a command object whose work runs in DataPortal_Execute when the data
// portal executes it; written from its callers.
using System;

namespace Csla
{
    [Serializable]
    public abstract class CommandBase
    {
        /// <summary>The command's work, run by DataPortal.Execute.</summary>
        protected virtual void DataPortal_Execute()
        {
        }

        internal void RunOnPortal() => DataPortal_Execute();
    }
}
