namespace Cohiba.Core
{
    /// <summary>
    /// Interface used for menu driven commands.
    /// </summary>
    public interface IMenuCommand : ICommand
    {
        /// <summary>
        /// Lets a menu item be greyed out without removing the command.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
