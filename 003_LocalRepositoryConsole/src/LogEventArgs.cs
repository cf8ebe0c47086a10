using System;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// Pass log message
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }
    }

    public delegate void LogEventHandler(object sender, LogEventArgs e);
}
