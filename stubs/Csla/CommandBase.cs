// Stand-in for CSLA .NET (Csla): CommandBase, a command object whose work runs in Execute_Portal when the data
// portal executes it; written from its callers.
using System;

namespace Csla
{
    [Serializable]
    public abstract class CommandBase
    {
        /// <summary>The command's work, run by DataPortal.Execute.</summary>
        protected virtual void Execute_Portal()
        {
        }

        internal void RunOnPortal() => Execute_Portal();
    }
}
