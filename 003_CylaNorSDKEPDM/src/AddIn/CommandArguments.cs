using EdmLib;

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// The common arguments of a command passed to the add-in.
    /// </summary>
    public interface IEpdmCommandArguments
    {
        /// <summary>The type of the command.</summary>
        EdmCmdType CommandType { get; }
        /// <summary>The vault of the command.</summary>
        IEdmVault5 EpdmVault { get; }
    }

    /// <summary>
    /// Arguments of a command passed to the add-in, read from its <see cref="EdmLib.EdmCmd"/>.
    /// </summary>
    public class CommandArguments : IEpdmCommandArguments
    {
        private EdmCmdType m_commandType;
        private IEdmVault5 m_epdmVault;

        public CommandArguments(ref EdmCmd poCmd)
        {
            m_commandType = poCmd.meCmdType;
            m_epdmVault = poCmd.mpoVault as IEdmVault5;
        }

        public EdmCmdType CommandType { get { return m_commandType; } }
        public IEdmVault5 EpdmVault { get { return m_epdmVault; } }
    }
}
