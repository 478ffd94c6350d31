using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using mshtml;

namespace MTEngine
{
	/// <summary>
	/// Summary description for frmWebBrowser.
	/// </summary>
	public class frmWebBrowser : System.Windows.Forms.Form
	{
        private AxSHDocVw.AxWebBrowser axWebBrowser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Cleared by BeforeNavigate2 and set by DocumentComplete. Callers poll it to know a page
        /// has loaded, and both GetHtmlDoc methods return nothing while it is false.
        /// </summary>
        public bool NavFinished = false;

		public frmWebBrowser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmWebBrowser));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(544, 390);
            this.axWebBrowser1.TabIndex = 0;
            this.axWebBrowser1.NavigateError += new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(this.axWebBrowser1_NavigateError);
            this.axWebBrowser1.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(this.axWebBrowser1_NavigateComplete2);
            this.axWebBrowser1.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.axWebBrowser1_DocumentComplete);
            this.axWebBrowser1.BeforeNavigate2 += new AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler(this.axWebBrowser1_BeforeNavigate2);
            // 
            // frmWebBrowser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(544, 390);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "frmWebBrowser";
            this.Text = "frmWebBrowser";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWebBrowser_Closing);
            this.Load += new System.EventHandler(this.frmWebBrowser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        
        public void Navigate(string url)
        {
            // DoEvents pumps the message loop so the ActiveX control can handle pending events
            // around the call. Errors from Navigate are swallowed, so a failed start only shows as
            // NavFinished never turning true.
            Application.DoEvents();
            try
            {
                axWebBrowser1.Navigate(url);
            }
            catch
            {
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Post params to new url
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        public void Navigate(string url, string param)
        {
            Application.DoEvents();
            object  o = null;
            // param must not be null, because this conversion runs outside the try. A non-null
            // PostData makes the control send a POST; the other optional arguments are passed as
            // null.
            byte[] tmp = System.Text.Encoding.UTF8.GetBytes(param);
            object  post = tmp;

            Application.DoEvents();
            try
            {
                axWebBrowser1.Navigate(url, ref o, ref o, ref post, ref o);
            }
            catch
            {
            }
            Application.DoEvents();

        }


        /// <summary>
        /// Navigate Finished Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axWebBrowser1_NavigateComplete2(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
        {
            HTMLDocumentClass oc = (HTMLDocumentClass)axWebBrowser1.Document;   //for HTML text
        }


        /// <summary>
        /// Navigate begin Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axWebBrowser1_BeforeNavigate2(object sender, AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            Application.DoEvents();
            // Reset at the start of every top-level navigation so a poller never reads the previous
            // page as finished.
            if (e.pDisp == axWebBrowser1.GetOcx())
            {
                NavFinished = false;
            }
            Application.DoEvents();
        }


        /// <summary>
        /// get html doc object
        /// </summary>
        /// <returns></returns>
        public HTMLDocumentClass GetHtmlDocClass()
        {
            HTMLDocumentClass rDoc = null;

            // Returns null until DocumentComplete has fired, and also when the cast fails.
            if (!NavFinished)
            {
                return rDoc;
            }

            HTMLDocumentClass oc = null;

            try
            {
                oc = (HTMLDocumentClass)axWebBrowser1.Document;        //for HTML

                rDoc = oc;

            }
            catch
            {
            }

            return rDoc;
        }

       

        /// <summary>
        /// get html inner text
        /// </summary>
        /// <returns></returns>
        public string GetHtmlDocText()
        {
            string rText = "";

            // Returns "" before the page is complete and "Error!" on failure. Callers only test
            // for an empty string, so "Error!" reaches the result parsers, which find no marker in
            // it.
            if (!NavFinished)
            {
                return rText;
            }

            HTMLDocument oc = null;

            try
            {
                oc = (HTMLDocument)axWebBrowser1.Document;

                rText = ((DispHTMLDocument)oc).documentElement.outerHTML;

            }
            catch
            {
                rText = "Error!";
            }

            return rText;
        }


        /// <summary>
        /// hide window when close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmWebBrowser_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled and the form only hidden, so Close() never disposes the shared
            // browser and later translations can still use it.
            e.Cancel = true;
            this.Hide();
        }


        /// <summary>
        /// Document Complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axWebBrowser1_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            Application.DoEvents();
            // DocumentComplete can fire once per frame, so only the top-level document sets the flag.
            if (e.pDisp == axWebBrowser1.GetOcx())
            {
                NavFinished = true;
            }
            Application.DoEvents();
        }


        /// <summary>
        /// set silent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmWebBrowser_Load(object sender, System.EventArgs e)
        {
            // Silent stops script error and other dialogs, which would otherwise block the hidden
            // window while a caller polls.
            axWebBrowser1.Silent = true;
        }

        /// <summary>
        /// Navigate Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axWebBrowser1_NavigateError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
        {
        }

    }

}
