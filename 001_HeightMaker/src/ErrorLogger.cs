/*
 * Collects the message of every build error that an MSBuild event source raises, for reading
 * through Errors. Initialize hooks the error event, and the verbosity and parameters are only
 * stored.
 */
using System.Collections.Generic;
using Microsoft.Build.Framework;

namespace HeightMaker
{
    class ErrorLogger : ILogger
    {
        string ILogger.Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        LoggerVerbosity ILogger.Verbosity
        {
            get
            {
                return verbosity;
            }
            set
            {
                verbosity = value;
            }
        }

        private List<string> errors = new List<string>();
        private string parameters;
        private LoggerVerbosity verbosity = LoggerVerbosity.Normal;

        /// <summary>
        /// A null source subscribes nothing, so Errors stays empty.
        /// </summary>
        public void Initialize(IEventSource eventSource)
        {
            if (eventSource != null)
            {
                eventSource.ErrorRaised += ErrorRaised;
            }
        }

        public void Shutdown()
        {
        }

        private void ErrorRaised(object sender, BuildErrorEventArgs e)
        {
            // Messages only accumulate; nothing here clears them between builds.
            this.errors.Add(e.Message);
        }

        /// <summary>
        /// Returns the live list, so callers see later additions.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                return errors;
            }
        }
    }
}
