// Stand-in for the support framework's customer feedback: the survey service is not rebuilt; the
// saved state records that feedback was given, and for which page.
using IXVEVO.SupportFramework.Common;

namespace IXVEVO.SupportFramework.UI.Utilities
{
    public class CustomerFeedback
    {
        public void LaunchCustomerFeedback(int pageIndex)
        {
            SavedState.Write("FeedbackPage", pageIndex.ToString());
        }
    }
}

namespace IXVEVO.SupportFramework.Utilities.CustomerExperience
{
    public class CustomerFeedback
    {
        /// <summary>
        /// True while no feedback is recorded.
        /// </summary>
        public bool ShowFeedbackPrompt(string area)
        {
            return string.IsNullOrEmpty(SavedState.Read("FeedbackPage"));
        }
    }
}
