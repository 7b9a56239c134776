/*
 * Hosts a WinForms WebBrowser inside a borderless Form that floats as a separate owned window over
 * a WPF element, and reports when the loaded page is ready. The constructor builds both controls
 * and starts navigation. Either matching navigations or an outside call to CaseAssigned fires the
 * ready callback, and it fires at most once. AddToWPFControl must run before Show or
 * OnSizeLocationChanged, because both read the owner window and placement target it stores. Every
 * move of the owner or resize of the target recomputes the form's screen rectangle and its rounded
 * clip region.
 */
using IXVEVO.SupportFramework.Common.AppProperties;
using IXVEVO.SupportFramework.UI.Navigation;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace ContactTechnicalSupport.Controls
{
    /// <summary>
    /// ObjectForScripting is set to this instance, which exposes its public members to page script
    /// through window.external; that requires the class to be COM-visible.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class WebBrowserWF
    {
        [DllImport("Gdi32.dll")]
        private extern static IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
        [DllImport("Gdi32.dll")]
        private extern static bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Whichever ready path fires first clears this flag, so the callback runs only once.
        /// </summary>
        private bool _readyPending = true;
        private Window _owner;
        private FrameworkElement _placementTarget;
        private Form _form;
        private System.Windows.Forms.WebBrowser _wb;
        private WebBrowserReadyCallback _WBReadyCallback;
        private bool _noticeIfCaseAssigned;
        private int _iStepLoading;
        private bool _bidirectionalLanguage;
        public WebBrowserWF(string url, bool noticeIfCaseAssigned, WebBrowserReadyCallback callBack)
        {
            _noticeIfCaseAssigned = noticeIfCaseAssigned;
            _WBReadyCallback = callBack;
            _bidirectionalLanguage = SupportAssistantCommon.IsBidirectionalLanguage;
            _form = new Form();
            _form.SuspendLayout();
            

            _wb = new System.Windows.Forms.WebBrowser();
            _wb.Dock = DockStyle.Fill;
            _wb.Location = new System.Drawing.Point(3, 3);       
            _wb.Margin = new System.Windows.Forms.Padding(5);
            _wb.MinimumSize = new System.Drawing.Size(20, 20);
            _wb.ScrollBarsEnabled = false;
            _wb.WebBrowserShortcutsEnabled = false;
            _wb.AllowWebBrowserDrop = false;
            _wb.ObjectForScripting = this;
            _wb.Navigated += _wb_Navigated;

            _form.Dock = DockStyle.Fill;
            // The side padding leaves two-pixel strips of the DarkGray back colour visible beside
            // the browser.
            _form.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            _form.BackColor = System.Drawing.Color.DarkGray;
            _form.MinimumSize = new System.Drawing.Size(275, 435);
            _form.ShowInTaskbar = false;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.Controls.Add(_wb);
            _form.ResumeLayout(false);
            _form.PerformLayout();

            // Navigation starts last, after the Navigated handler is attached, so no early event
            // is missed.
            _wb.Navigate(url);
        }


        private void _wb_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (e != null)
            {
                string url = e.Url.AbsolutePath.ToLower();
                if (url.Contains("saytext") || url.Contains("chatview") || url.Contains("chatuserskim"))
                {
                    _iStepLoading++;
                }
                // Ready fires on the third matching navigation. When noticeIfCaseAssigned is set,
                // this path never fires and only CaseAssigned can.
                if (_iStepLoading > 2 && _readyPending && !_noticeIfCaseAssigned)
                {
                    _readyPending = false;
                    _WBReadyCallback();
                }
            }
        }

        public void CaseAssigned()
        {
            if (_readyPending && _noticeIfCaseAssigned)
            {
                _readyPending = false;
                _WBReadyCallback();
            }
        }

        public void AddToWPFControl(FrameworkElement placementTarget)
        {    
            _placementTarget = placementTarget;
            _owner = Window.GetWindow(placementTarget);
            // Each call subscribes another pair of handlers, which keep the form aligned whenever
            // the window moves or the target resizes.
            _owner.LocationChanged += (s, e) => { OnSizeLocationChanged(); };
            _placementTarget.SizeChanged += (s, e) => { OnSizeLocationChanged(); };

        }

        public delegate void WebBrowserReadyCallback();

        public void Show()
        {
            // Wrapping the WPF window's HWND in a NativeWindow lets Form.Show take it as owner.
            // ReleaseHandle then detaches the wrapper without destroying the window.
            NativeWindow win = new NativeWindow();
            win.AssignHandle(((HwndSource)PresentationSource.FromVisual(_owner)).Handle);
           
            OnSizeLocationChanged();
            _form.Show(win);
            _wb.Visible = true;
            win.ReleaseHandle();
        }

        public void Hide()
        {
            _form.Visible = false;
            _wb.Visible = false;
        }

        public void OnSizeLocationChanged()
        {
            HwndSource source = (HwndSource)PresentationSource.FromVisual(_owner);
            CompositionTarget ct = source.CompositionTarget;

            // The target's top-left point in owner coordinates is converted from
            // device-independent units to device pixels, then from client to screen coordinates.
            Point pSrc = _placementTarget.TranslatePoint(new System.Windows.Point(), _owner);
            pSrc = ct.TransformToDevice.Transform(pSrc);
            Win32.POINT pScreen = new Win32.POINT(pSrc);
            Win32.ClientToScreen(source.Handle, ref pScreen);

            double width = _placementTarget.ActualWidth;
            double height = _placementTarget.ActualHeight;
            // If the target is not exactly 50 units narrower than the owner, the size comes from
            // the owner instead. For example, a 400x640 owner with the target at Y 100 gives 355
            // by 487 (640 - 100 - 8 - 45).
            if (_owner.ActualWidth - 50 != width)
            {
                width = _owner.ActualWidth - 45;
                height = _owner.ActualHeight - pSrc.Y - 8 - 45;
            }


            // The size is scaled to device pixels the same way before the region is built and the
            // form is moved.
            Point pDest = new Point(width, height);
            pDest = ct.TransformToDevice.Transform(pDest);
            Win32.POINT pWeb = new Win32.POINT(pDest);
            // Rounded 4-pixel corners are clipped out of the form.
            // Region copies the native region, so the handle is deleted and the old Region disposed.
            IntPtr hRgn = CreateRoundRectRgn(0, 0, pWeb.X, pWeb.Y, 4, 4);
            System.Drawing.Region oldRegion = _form.Region;
            _form.Region = System.Drawing.Region.FromHrgn(hRgn);
            DeleteObject(hRgn);
            if (oldRegion != null)
                oldRegion.Dispose();
            // For bidirectional languages, the form's right edge sits at the computed point
            // instead of its left edge.
            if (_bidirectionalLanguage)
                Win32.MoveWindow(_form.Handle, pScreen.X - pWeb.X, pScreen.Y, pWeb.X, pWeb.Y, true);
            else
                Win32.MoveWindow(_form.Handle, pScreen.X, pScreen.Y, pWeb.X, pWeb.Y, true);
        }

    }
}
