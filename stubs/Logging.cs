// Stand-in for the support framework's error logging: writes to SupportFramework.log in the
// program's folder.
using IXVEVO.SupportFramework.Common;
using System;
using System.IO;

namespace IXVEVO.SupportFramework.Logging
{
    public class HPSFException : Exception
    {
        public enum SeverityLevel
        {
            Information,
            Warning,
            Error
        }

        public enum ExceptionType
        {
            General
        }

        private SeverityLevel _severity;
        private ExceptionType _type;

        public HPSFException(SeverityLevel severity, ExceptionType type, Exception exception)
            : base(exception.Message, exception)
        {
            _severity = severity;
            _type = type;
        }

        public void ReportExceptionData()
        {
            File.AppendAllText(SavedState.PathOf("SupportFramework.log"), string.Format("{0:s} {1} {2}: {3}{4}", DateTime.Now, _severity, _type, Message, Environment.NewLine));
        }
    }
}
