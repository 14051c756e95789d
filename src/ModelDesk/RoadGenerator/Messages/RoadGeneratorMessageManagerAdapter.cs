using torneTec.Common.MessageHandler;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.Messages
{
    /// <summary>
    /// Hands the messages of the road generator to the host's message handler. While an
    /// automation call runs, questions are not shown and get their default answer.
    /// </summary>
    internal class RoadGeneratorMessageManagerAdapter
    {
        #region Construction

        private RoadGeneratorMessageManagerAdapter()
        {
        }

        /// <summary>
        /// Gets the one adapter of the process.
        /// </summary>
        internal static RoadGeneratorMessageManagerAdapter Instance { get; } = new RoadGeneratorMessageManagerAdapter();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether an automation client drives the current call, so no user can answer a question.
        /// </summary>
        public bool IsAutomated { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Submits a message to the host's message handler.
        /// </summary>
        /// <param name="message">The information or question to show.</param>
        /// <param name="defaultResult">The answer used when the question is not shown.</param>
        /// <param name="owner">The window that owns a question dialog; the host's handler chooses it.</param>
        /// <returns>The answer of the user, or <paramref name="defaultResult"/>.</returns>
        public DialogResultCode Submit(BaseMessage message, DialogResultCode defaultResult = DialogResultCode.None, object owner = null)
        {
            if (this.IsAutomated && message.Answers.Count > 0)
            {
                return defaultResult;
            }

            return MessageService.Submit(message, defaultResult);
        }

        /// <summary>
        /// Opens a message group; the following messages are shown beneath its header.
        /// </summary>
        /// <param name="groupHeader">The message that heads the group.</param>
        public void OpenMessageGroup(BaseMessage groupHeader)
        {
            MessageService.OpenGroup(groupHeader);
        }

        /// <summary>
        /// Closes the innermost open message group.
        /// </summary>
        public void CloseLastMessageGroup()
        {
            MessageService.CloseGroup();
        }

        /// <summary>
        /// Ends automation mode, so questions are shown again.
        /// </summary>
        public void ResetAutomationFlag()
        {
            this.IsAutomated = false;
        }

        #endregion
    }

    /// <summary>
    /// Registers the road generator as the message handling of the road data library.
    /// </summary>
    internal class RoadGeneratorMessageHandlingHolder : IMessageHandlingHolder<RoadMessages>
    {
    }
}
