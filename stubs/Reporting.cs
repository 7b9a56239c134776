// Stand-in for the support framework's usage reports: the report server is not rebuilt, and each
// report is appended as one line to SupportFramework.log in the program's folder.
using IXVEVO.SupportFramework.Common;
using System;
using System.IO;

namespace IXVEVO.SupportFramework.HPSFReporting
{
    public class GetAssistData
    {
        public string Contact { get; set; }
        public string Problem { get; set; }
        public int NewRequest { get; set; }
        public int Analysis { get; set; }
        public string Duration { get; set; }
    }

    public class Reporting
    {
        private string _sendError;

        /// <summary>
        /// 0 when the report is written; otherwise 1, with the reason kept for getSendError.
        /// </summary>
        public int sendReport(GetAssistData data)
        {
            try
            {
                File.AppendAllText(SavedState.PathOf("SupportFramework.log"), string.Format("{0:s} report contact={1} problem={2} newRequest={3} analysis={4} duration={5}{6}",
                    DateTime.Now, data.Contact, data.Problem, data.NewRequest, data.Analysis, data.Duration, Environment.NewLine));
                return 0;
            }
            catch (Exception ex)
            {
                _sendError = ex.Message;
                return 1;
            }
        }

        public string getSendError()
        {
            return _sendError;
        }
    }
}
