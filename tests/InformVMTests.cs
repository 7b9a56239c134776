/*
 * Tests the contact form's view model against details saved in the shared state. The tests check
 * that saved details prefill a new form and that a differing confirmation address blocks Next. In
 * a quick session, accepted terms alone enable Next. Next must save the trimmed details and move
 * to STEP_2.
 */
using ContactTechnicalSupport.ViewModel;
using IXVEVO.SupportFramework.Utilities.Contact;
using System.Collections.Generic;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class InformVMTests
    {
        private readonly List<ContactPageID> _pages = new List<ContactPageID>();

        /// <summary>
        /// xUnit builds a new instance for each test, so the saved details are reset before every
        /// test, including after one saves "Roe". ProblemDescription is left null, which is saved
        /// as empty text.
        /// </summary>
        public InformVMTests()
        {
            new RAOptionClient().UserInfo = new RAOptionClient.UserInformation { LastName = "Doe", FirstName = "Jane", Email = "jane@example.com", Phone = "555 0100" };
        }

        private InformVM NewForm(bool quickSession)
        {
            return new InformVM(page => _pages.Add(page), quickSession);
        }

        [Fact]
        public void SavedDetailsFillANewFormAndClearTheInformationTip()
        {
            InformVM form = NewForm(false);

            Assert.Equal("Doe", form.LastName);
            // The confirmation field starts from the saved address, so nothing differs and the tip
            // stays plain.
            Assert.Equal("jane@example.com", form.ConfirmEMail);
            Assert.False(form.RedInformationTip);
        }

        [Fact]
        public void ConfirmationEmailThatDiffersTurnsTheTipRedAndKeepsNextDisabled()
        {
            InformVM form = NewForm(false);
            form.ConfirmEMail = "jane@example.org";
            form.AcceptTerms = true;

            Assert.True(form.RedInformationTip);
            Assert.False(form.EnableNextButton);
        }

        [Fact]
        public void QuickSessionNeedsOnlyTheAcceptedTerms()
        {
            InformVM form = NewForm(true);
            Assert.False(form.EnableNextButton);

            form.AcceptTerms = true;

            // The saved description is empty, so its tip is red, yet Next is enabled because a
            // quick session needs only the accepted terms.
            Assert.True(form.RedDescriptionTip);
            Assert.True(form.EnableNextButton);
        }

        [Fact]
        public void NextSavesTheDetailsAndMovesToStep2()
        {
            InformVM form = NewForm(false);
            form.LastName = "  Roe ";

            form.NextCommand.Execute(null);

            Assert.Equal(ContactPageID.STEP_2, Assert.Single(_pages));
            // A fresh form reads the saved state, so this proves Next saved the trimmed name
            // rather than only holding it in memory.
            Assert.Equal("Roe", NewForm(false).LastName);
        }
    }
}
