/*
 * Checks the error page's close command. It must raise Navigator's overlay visibility event once
 * with false as sender, and call the navigation delegate once with STEP_1.
 */
using ContactTechnicalSupport.ViewModel;
using IXVEVO.SupportFramework.UI.Navigation;
using System;
using System.Collections.Generic;
using Xunit;

namespace ContactTechnicalSupport.Tests
{
    public class ExceptionVMTests
    {
        [Fact]
        public void CloseHidesTheOverlayAndMovesBackToStep1()
        {
            List<object> overlay = new List<object>();
            List<ContactPageID> pages = new List<ContactPageID>();
            EventHandler handler = (sender, e) => overlay.Add(sender);
            ExceptionVM exceptionVM = new ExceptionVM(page => pages.Add(page), "No contact option is selected.");

            // The event is static, so the handler is removed in finally; otherwise it would
            // collect events raised by later tests.
            Navigator.OverlayVisibilityChanged += handler;
            try
            {
                exceptionVM.CloseCommand.Execute(null);
            }
            finally
            {
                Navigator.OverlayVisibilityChanged -= handler;
            }

            // Assert.Single fails on zero or several items, so each check also proves exactly one
            // call.
            Assert.Equal(false, Assert.Single(overlay));
            Assert.Equal(ContactPageID.STEP_1, Assert.Single(pages));
        }
    }
}
