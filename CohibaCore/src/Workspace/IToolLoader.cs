/*
 * Contract for producing the tool views of a given workspace.
 */
using System.Collections.Generic;

namespace Cohiba.Core.Workspace
{
    public interface IToolLoader
    {
        IList<IToolView> LoadTools(IWorkspace workspace);
    }
}
