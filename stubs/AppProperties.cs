// Stand-in for the support framework's application properties.
using System.Globalization;

namespace IXVEVO.SupportFramework.Common.AppProperties
{
    public static class SupportAssistantCommon
    {
        public enum HPSAPageIndex
        {
            CONP_Text_Step1,
            CONP_Text_Step2,
            CONP_Text_Step3,
            CONP_Voice_Step1,
            CONP_Voice_Step2,
            CONP_Voice_Step3,
            CONP_Chat
        }

        /// <summary>
        /// Whether the current UI language reads right to left.
        /// </summary>
        public static bool IsBidirectionalLanguage
        {
            get { return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft; }
        }
    }
}
