// Stand-in of the host program: its message window and message dialogs, written to standard output.
using System;

namespace torneTec.Common.MessageHandler
{
    /// <summary>
    /// The host's message handler: prints each message as a line, indented by the open groups.
    /// </summary>
    public static class MessageService
    {
        private static int depth;

        /// <summary>
        /// Raised for every submitted message and every group header.
        /// </summary>
        public static event Action<BaseMessage> Submitted;

        /// <summary>
        /// The answer the next question gets instead of its default; used once.
        /// </summary>
        public static DialogResultCode? NextAnswer { get; set; }

        /// <summary>
        /// Shows the message; a question returns NextAnswer if set, else the default result.
        /// </summary>
        public static DialogResultCode Submit(BaseMessage message, DialogResultCode defaultResult)
        {
            bool question = message.Answers.Count > 0;
            Print((question ? "Question: " : "Information: ") + message.Text);
            Submitted?.Invoke(message);

            DialogResultCode result = defaultResult;
            if (question && NextAnswer.HasValue)
            {
                result = NextAnswer.Value;
                NextAnswer = null;
            }

            return result;
        }

        /// <summary>
        /// Prints the header and indents the following messages.
        /// </summary>
        public static void OpenGroup(BaseMessage header)
        {
            Print(header.Text);
            Submitted?.Invoke(header);
            depth++;
        }

        /// <summary>
        /// Ends the innermost open group.
        /// </summary>
        public static void CloseGroup()
        {
            if (depth > 0)
            {
                depth--;
            }
        }

        private static void Print(string line)
        {
            Console.WriteLine(new string(' ', 2 * depth) + line);
        }
    }
}
