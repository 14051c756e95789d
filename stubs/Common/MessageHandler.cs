// Replacement of the maker's message handling library (stand-in written for this project): the message base class, answer codes and dialog formats.
using System.Collections.Generic;
using torneTec.Common.MessageHandler.BusinessLogic;

namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// Answers of a message dialog.
    /// </summary>
    public enum DialogResultCode
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    /// <summary>
    /// A message shown to the user: information when it has no answers, else a question.
    /// </summary>
    public abstract class BaseMessage
    {
        protected BaseMessage(string text, params DialogResultCode[] answers)
        {
            this.Text = text;
            this.Answers = answers;
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// The answers the user can give; empty for information.
        /// </summary>
        public IReadOnlyList<DialogResultCode> Answers { get; }

        /// <summary>
        /// The layout of the question dialog.
        /// </summary>
        public DialogFormat DialogFormat { get; set; }
    }
}

namespace torneTec.Common.MessageHandler.BusinessLogic
{
    /// <summary>
    /// Layout of a question dialog.
    /// </summary>
    public enum DialogFormat
    {
        Default,

        /// <summary>
        /// No Cancel button.
        /// </summary>
        LeftOk
    }
}
