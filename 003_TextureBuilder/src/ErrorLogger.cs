/*
 * Collects the message of every build error raised by the MSBuild event source it is attached to,
 * so a caller can read them from Errors after a build. Only ErrorRaised is subscribed, so warnings
 * and other events are never recorded, and the parameters and verbosity values are stored but
 * never consulted.
 */
using System.Collections.Generic;
using Microsoft.Build.Framework;

namespace TextureBuilder
{
    class ErrorLogger : ILogger
    {
        private string parameters;
        private List<string> errors = new List<string>();
        private LoggerVerbosity verbosity = LoggerVerbosity.Normal;

        public void Initialize(IEventSource eventSource)
        {
            // The eventSource should never be null, but just in case.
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
            // Messages are appended in the order the errors arrive and are never cleared, so
            // repeated builds accumulate.
            errors.Add(e.Message);
        }

        #region Public Properties

        public List<string> Errors
        {
            // Returns the live list, so callers see later additions and can modify it.
            get { return errors; }
        }

        #endregion

        #region ILogger Members

        string ILogger.Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        LoggerVerbosity ILogger.Verbosity
        {
            get { return verbosity; }
            set { verbosity = value; }
        }

        #endregion
    }
}
