namespace Cohiba.Core
{
    /// <summary>
    /// Interface implementation by all commands supported
    /// by the application.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Executes the desired command
        /// </summary>
        /// <returns>True if the command has been executed, otherwsie false</returns>
        bool Execute();
    }
}
