using Cohiba.Core.Commands;
using Cohiba.Core.Workspace;

namespace Cohiba.Core
{
    /// <summary>
    /// Factory formed to create the default commands supported by the system.
    /// </summary>
    public class DefaultCommandFactory : ICommandFactory
    {
        /// <summary>
        /// The controller whose workspace the created commands act on.
        /// </summary>
        private IApplicationController _controller;

        /// <summary>
        /// Creates a new instance of the command factory.
        /// </summary>
        /// <param name="controller">The application controller.</param>
        public DefaultCommandFactory(IApplicationController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Creates an instance of the <see cref="ICommand"/> using the specified type.
        /// </summary>
        /// <param name="commandName">The type of command.</param>
        /// <returns>The requested instance; an unknown or empty name throws.</returns>
        public ICommand CreateCommand(string commandName)
        {
            return CreateCommand(commandName, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="ICommand"/> using the specified name.
        /// </summary>
        /// <param name="commandName">The name of the command.</param>
        /// <param name="args">The constructor parameters for the command.</param>
        /// <returns>The requested instance; an unknown or empty name throws.</returns>
        public ICommand CreateCommand(string commandName, params object[] args)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                throw new System.ArgumentNullException();
            }

            switch (commandName)
            {
                case "ActivateToolCommand":
                    // Expects the tool as the first argument; a missing argument throws, and a
                    // non-IToolView one is passed on as null.
                    return new ActivateToolCommand(_controller.Workspace, args[0] as IToolView);
                
                default:
                    throw new System.ApplicationException("Unknown command: " + commandName);
            }
        }
    }
}
