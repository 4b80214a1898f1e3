using System;

namespace ralnoDex.Core.Log
{
    /// <summary>
    /// Type of logging to be done.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Logging for application.
        /// </summary>
        Application,

        /// <summary>
        /// Logging for traffic.
        /// </summary>
        Traffic,

        // Kinds other parts log under.
        FileOnly,
        General,
        ICTLog,
        File,
        Error
    }

    /// <summary>
    /// Interface for signaling the logger which has no implementation, and does
    /// not have to know about the implementation
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Registered to make Debug entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Debug(string message, LogType type = LogType.Application);

        /// <summary>
        /// Registered to make Info entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Info(string message, LogType type = LogType.Application);

        /// <summary>
        /// Registered to make warning entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Warning(string message, LogType type = LogType.Application);

        /// <summary>
        /// Registered to make error entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Error(string message, LogType type = LogType.Application);

        /// <summary>
        /// Registered to make fatal entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Fatal(string message, LogType type = LogType.Application);

        /// <summary>
        /// Registered to make exceptions entries in the Log.
        /// </summary>
        /// <param name="message">Message to log.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void Exception(string message, Exception ex, LogType type = LogType.Application);

        /// <summary>
        /// Logs the enter block message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void EnterBlockMessage(string message, LogType type = LogType.Application);

        /// <summary>
        /// Logs the leave block message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="type">Type of logging to be done. Traffic or Application</param>
        void LeaveBlockMessage(string message, LogType type = LogType.Application);
    }
}
