/*
 * Sends the library's log messages to a log4net file appender on NovellToExchangeAPI.log in the
 * application's base directory. ConfigureLogFile must run first, or nothing reaches the file.
 * Every message goes through one logger named after this class, so callers put their class and
 * method into the text.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;

namespace PrinoVex.NovellToExchangeAPI.Common
{
    /// <summary>
    /// Writes the library's log file through log4net
    /// </summary>
    public static class ExceptionLogger
    {
        private static readonly ILog m_objLogFile = LogManager.GetLogger(typeof(ExceptionLogger));

        /// <summary>
        /// Sets log4net up to write NovellToExchangeAPI.log beside the library, once
        /// </summary>
        public static void ConfigureLogFile()
        {
            try
            {
                ILoggerRepository objRepository = LogManager.GetRepository(typeof(ExceptionLogger).Assembly);
                // Repeat calls return here, so a second appender never writes each line twice.
                if (objRepository.Configured)
                {
                    return;
                }
                PatternLayout objLayout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                // log4net applies a layout's or appender's settings only in ActivateOptions, so
                // both calls follow the property setters.
                objLayout.ActivateOptions();
                FileAppender objAppender = new FileAppender();
                objAppender.File = Path.Combine(AppContext.BaseDirectory, "NovellToExchangeAPI.log");
                objAppender.AppendToFile = true;
                objAppender.Layout = objLayout;
                objAppender.ActivateOptions();
                BasicConfigurator.Configure(objRepository, objAppender);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ExceptionLogger::ConfigureLogFile " + ex.Message);
            }
        }

        public static void LogInformation(string Message)
        {
            m_objLogFile.Info(Message);
        }

        public static void LogDebug(string Message)
        {
            m_objLogFile.Debug(Message);
        }

        public static void LogError(string ClassName, string MethodName, Exception Ex)
        {
            // The message is "Class::Method"; log4net prints the exception after the formatted
            // line.
            m_objLogFile.Error(ClassName + "::" + MethodName, Ex);
        }
    }
}
