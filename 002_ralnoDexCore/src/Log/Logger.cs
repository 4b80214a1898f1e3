/*
 * Writes log entries to a file through log4net. The constructor creates one log4net repository per
 * combined directory and name, with a single file appender that writes every level. It returns
 * early if that repository already exists, so several Logger objects for the same path share one
 * file. Each write method gets a logger in that repository named after the LogType. Warning maps
 * to Warn, Exception to Error with the exception attached, and the block messages to Debug with an
 * "Enter: " or "Leave: " prefix.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace ralnoDex.Core.Log
{
    /// <summary>
    /// ILogger over log4net. Every entry goes to "name.log" in the given directory, under a
    /// log4net logger named after its LogType.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly string _Repository;

        public Logger(string name, string directory)
        {
            // The combined path is both the repository name and the file stem; for example name
            // "Device" and directory "Logs" give repository "Logs\Device" and file
            // "Logs\Device.log". A null directory leaves only the name, relative to the working
            // directory.
            _Repository = Path.Combine(directory ?? string.Empty, name);
            // The check and the creation run under one process-wide lock, so two constructors for
            // the same path cannot both create the repository.
            lock (typeof(Logger))
            {
                if (Array.Exists(LogManager.GetAllRepositories(), r => r.Name == _Repository))
                {
                    // An existing repository keeps its appender and level as they are.
                    return;
                }
                Hierarchy hierarchy = (Hierarchy)LogManager.CreateRepository(_Repository);
                // Each line holds the date, the thread, the level padded to five characters, the
                // logger name (the LogType), the message, and then any exception.
                PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
                layout.ActivateOptions();
                // MinimalLock opens the file only for each write, so other writers can share the
                // same file.
                FileAppender appender = new FileAppender
                {
                    File = _Repository + ".log",
                    AppendToFile = true,
                    Layout = layout,
                    LockingModel = new FileAppender.MinimalLock()
                };
                appender.ActivateOptions();
                hierarchy.Root.AddAppender(appender);
                // Level.All lets Debug entries through as well, including the Enter and Leave
                // messages.
                hierarchy.Root.Level = Level.All;
                hierarchy.Configured = true;
            }
        }

        private ILog Get(LogType type)
        {
            // The logger name is the LogType's enum name, which appears as %logger in each line.
            return LogManager.GetLogger(_Repository, type.ToString());
        }

        public void Debug(string message, LogType type = LogType.Application)
        {
            Get(type).Debug(message);
        }

        public void Info(string message, LogType type = LogType.Application)
        {
            Get(type).Info(message);
        }

        public void Warning(string message, LogType type = LogType.Application)
        {
            Get(type).Warn(message);
        }

        public void Error(string message, LogType type = LogType.Application)
        {
            Get(type).Error(message);
        }

        public void Fatal(string message, LogType type = LogType.Application)
        {
            Get(type).Fatal(message);
        }

        public void Exception(string message, Exception ex, LogType type = LogType.Application)
        {
            Get(type).Error(message, ex);
        }

        public void EnterBlockMessage(string message, LogType type = LogType.Application)
        {
            Get(type).Debug("Enter: " + message);
        }

        public void LeaveBlockMessage(string message, LogType type = LogType.Application)
        {
            Get(type).Debug("Leave: " + message);
        }
    }
}
