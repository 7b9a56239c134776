// Stand-in for the support framework's contact utilities: the contact options that the host program
// saves, and the remote assistance client, which keeps the user's details and the session in the
// saved state.
using IXVEVO.SupportFramework.Common;
using IXVEVO.SupportFramework.Common.SystemInformation;
using IXVEVO.SupportFramework.Localization;
using System;

namespace IXVEVO.SupportFramework.Utilities.Contact
{
    public static class ContactOptionType
    {
        public const string RATEXT = "RATEXT";
        public const string RAVOICE = "RAVOICE";
    }

    public class ContactOption
    {
        public string Type { get; set; }
        public string ServiceName { get; set; }
        public string Phones { get; set; }

        internal static ContactOption Read(string prefix)
        {
            return new ContactOption
            {
                Type = SavedState.Read(prefix + "Type"),
                ServiceName = SavedState.Read(prefix + "ServiceName"),
                Phones = SavedState.Read(prefix + "Phones")
            };
        }
    }

    public class RAOptionSelected
    {
        /// <summary>
        /// The option that the user selected in the host program.
        /// </summary>
        public ContactOption OptionInfo
        {
            get { return ContactOption.Read("Selected"); }
        }
    }

    public static class QuickSession
    {
        /// <summary>
        /// Makes the quick-session option the selected one.
        /// </summary>
        public static bool SaveQuickSessionSelection()
        {
            ContactOption option = ContactOption.Read("QuickSession");
            if (string.IsNullOrEmpty(option.Type))
                return false;
            return SavedState.Write("SelectedType", option.Type, "SelectedServiceName", option.ServiceName, "SelectedPhones", option.Phones);
        }
    }

    public class ActiveSessionManager
    {
        /// <summary>
        /// Clears the saved session where it can't be used.
        /// </summary>
        public void LoadActiveSessions()
        {
            if (string.IsNullOrEmpty(SavedState.Read("SessionID")) || string.IsNullOrEmpty(SavedState.Read("ChatURL")))
                SavedState.Write("SessionID", "");
        }
    }

    public class RAOptionClient
    {
        private static readonly Random _random = new Random();

        public class UserInformation
        {
            public string LastName { get; set; }
            public string FirstName { get; set; }
            public string Email { get; set; }
            public string Phone { get; set; }
            public string ProblemDescription { get; set; }
        }

        /// <summary>
        /// The saved details, or null where none are saved.
        /// </summary>
        public UserInformation UserInfo
        {
            get
            {
                if (SavedState.Read("LastName") == null)
                    return null;
                return new UserInformation
                {
                    LastName = SavedState.Read("LastName"),
                    FirstName = SavedState.Read("FirstName"),
                    Email = SavedState.Read("Email"),
                    Phone = SavedState.Read("Phone"),
                    ProblemDescription = SavedState.Read("ProblemDescription")
                };
            }
            set
            {
                SavedState.Write("LastName", value.LastName, "FirstName", value.FirstName, "Email", value.Email, "Phone", value.Phone, "ProblemDescription", value.ProblemDescription);
            }
        }

        public string TransferErrorMessage { get; private set; }

        public string SessionID
        {
            get { return SavedState.Read("SessionID"); }
        }

        /// <summary>
        /// Starts a session for the selected option under a new nine-digit session ID.
        /// </summary>
        public bool LoadRemoteAssistance()
        {
            if (string.IsNullOrEmpty(new RAOptionSelected().OptionInfo.Type))
            {
                TransferErrorMessage = "No contact option is selected.";
                return false;
            }

            string sessionID = _random.Next(100000000, 1000000000).ToString();
            if (!SavedState.Write("SessionID", sessionID))
            {
                TransferErrorMessage = "The session could not be saved.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// The chat page's address, resolved against the program's folder, with the session ID.
        /// </summary>
        public string GetSessionURL()
        {
            Uri page = new Uri(new Uri(SavedState.PathOf("")), SavedState.Read("ChatURL") ?? "");
            return page.AbsoluteUri + "?session=" + Uri.EscapeDataString(SessionID ?? "");
        }

        public static void RegisterRemoteAssist()
        {
            SavedState.Write("RemoteAssistRegistered", "true");
        }

        public static void UnregisterRemoteAssist()
        {
            SavedState.Write("RemoteAssistRegistered", "false");
        }

        public static void ShowDisclaimer()
        {
            System.Windows.MessageBox.Show(Translations.Instance.GetTranslationFromKey("CON_Disclaimer"));
        }

        public static void ShowCollectedSystemData(string lastName, string firstName, string email, string phone, string description)
        {
            HPSystemInformation system = new HPSystemInformation();
            System.Windows.MessageBox.Show(string.Join(Environment.NewLine,
                "Last name: " + lastName,
                "First name: " + firstName,
                "E-mail: " + email,
                "Phone: " + phone,
                "Description: " + description,
                "Product name: " + system.ProductName,
                "Serial number: " + system.SerialNumber,
                "Product number: " + system.ProductNumber,
                "OS version: " + OSInformation.OSVersion));
        }
    }
}
