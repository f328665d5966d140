namespace Cohiba.Core
{
    /// <summary>
    /// Builds commands by name; implementations may throw for unknown names rather than return
    /// null.
    /// </summary>
    public interface ICommandFactory
    {
        /// <summary>
        /// Creates an instance of the <see cref="ICommand"/> using the specified name.
        /// </summary>
        /// <param name="commandName">The name of the command.</param>
        /// <param name="args">Constructor arguments to pass to command.</param>
        /// <returns>The requested instance or null of unable to be constructed.</returns>
        ICommand CreateCommand(string commandName, params object[] args);

        /// <summary>
        /// Creates an instance of the <see cref="ICommand"/> using the specified name.
        /// </summary>
        /// <param name="commandName">The name of the command.</param>
        /// <returns>The requested instance or null of unable to be constructed.</returns>
        ICommand CreateCommand(string commandName);
    }
}
