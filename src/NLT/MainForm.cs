/*
 * Main window of the licence administration tool. The constructor connects through a
 * LicenseManagerClient and loads the product list. Selection then cascades through chained
 * SelectedIndexChanged handlers: product, then versions, then the licence-type filter, then the
 * licence list, then features and usage periods. m_versionToSelect and m_SNToSelect carry a
 * pending selection across that cascade, so a freshly loaded or activated licence ends up
 * selected. Menu handlers call the client, then rebuild the views with RefreshLicenseData or
 * ReadLicenseDataFromStore, and most finish with CheckLog so the error-log label stays current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace NLT
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The values are distinct powers of two so UpdateLicenseTypeList can OR them into a bit
        /// mask (for example OEM and Cloud give 2 | 4 = 6). A new type needs its own unused bit or
        /// the masks stop telling types apart.
        /// </summary>
        private enum LicenseType { FixedVolume = 1, OEM = 2, Cloud = 4 }

        /// <summary>
        /// Item object placed in cbxLicenseType; the combo box shows the text from ToString and the
        /// code reads Type back. Equals compares Type, so Items.IndexOf finds the rebuilt item of
        /// the type chosen before.
        /// </summary>
        private class LicenseTypeItem
        {
            public LicenseType Type;

            public LicenseTypeItem(LicenseType licenseType)
            {
                Type = licenseType;
            }

            public override bool Equals(object obj)
            {
                return obj is LicenseTypeItem && ((LicenseTypeItem)obj).Type == Type;
            }

            public override int GetHashCode()
            {
                return Type.GetHashCode();
            }

            public override string ToString()
            {
                // The default branch also yields "Fixed Volume", so any value outside the three
                // named members, including 0, is shown as Fixed Volume.
                switch (Type)
                {
                    case LicenseType.OEM:
                        return "OEM";
                    case LicenseType.Cloud:
                        return "Page-based";
                    case LicenseType.FixedVolume:
                        return "Fixed Volume";
                    default:
                        return "Fixed Volume";
                }
            }
        }

        /// <summary>
        /// The one client every handler talks to. InitializeConnection replaces it with a new
        /// instance on each call, and most methods use it without a null check, so
        /// InitializeConnection must have run first; the constructor guarantees this.
        /// </summary>
        private LicenseManagerClient m_client;

        /// <summary>
        /// The fingerprint of this instance.
        /// </summary>
        private String m_hardwareFingerPrint;

        /// <summary>
        /// Connected to Service.
        /// </summary>
        private static bool m_bCouldConnect;

        /// <summary>
        /// Resource Manager.
        /// </summary>
        private System.Resources.ResourceManager m_ResMgr;

        /// <summary>
        /// For internal use.
        /// </summary>
        private String m_versionToSelect;

        /// <summary>
        /// For internal use.
        /// </summary>
        private String m_SNToSelect;

        /// <summary>
        /// The status text to be displayed.
        /// </summary>
        private string m_status;

        /// <summary>
        /// =TRUE means that administrator operations are enabled.
        /// </summary>
        private bool m_administratorMode;

        /// <summary>
        /// The window size.
        /// </summary>
        private int OrigWindowWidth;

        /// <summary>
        /// The window size.
        /// </summary>
        private int OrigWindowHeight;

        /// <summary>
        /// The licenses view height.
        /// </summary>
        private int OrigLicensesViewHeight;

        /// <summary>
        /// The feature view size.
        /// </summary>
        private int OrigFeaturesViewWidth;

        /// <summary>
        /// Used to suppress size change in the first round.
        /// </summary>
        private bool bInited;

        /// <summary>
        /// Usage data from the last GetUsageInfo call made by UpdateUsageList; it is stored even
        /// when the service returns null.
        /// </summary>
        private ZenriLio.Service.Repository.DataObjects.License LastSelectedLicense;

        /// <summary>
        /// The deployment ID, queried once from the service.
        /// </summary>
        private string m_deploymentId;

        /// <summary>
        /// Subfolder created under the user's temp path to hold the copies of the error log opened
        /// by the View Log command.
        /// </summary>
        private const string COMMONAPPDATARELATIVE = "Normenex\\License Manager";

        /// <summary>
        /// Composite format string: {0} receives a random number, so every viewed log gets its own
        /// file name, such as errorlog12345.txt, and an open copy is never overwritten.
        /// </summary>
        private const string ERRORLOGFILENAME = "errorlog{0}.txt";

        /// <summary>
        /// Tests write access by creating a randomly named file with a 1-byte buffer and
        /// FileOptions.DeleteOnClose, so no probe file is left behind. Any exception (missing
        /// folder, access denied, bad path) returns false, or is rethrown when throwIfFails is
        /// true.
        /// </summary>
        private bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // Disposing the stream at the end of the using block closes the handle, and
                // DeleteOnClose then removes the file.
                using (var fs = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                { }
                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }

        /// <summary>
        /// Indicates whether the client is connected or not.
        /// </summary>
        public static bool CouldConnect
        {
            get
            {
                // The backing field is static, so every MainForm instance reports the result of
                // the most recent InitializeConnection.
                return m_bCouldConnect;
            }
        }

        /// <summary>
        /// The deployment ID of this instance.
        /// </summary>
        public string DeploymentId
        {
            get
            {
                // Lazy load: the first read asks the service and later reads reuse the cached
                // string. If the service returns null, the next read asks again.
                if (m_deploymentId == null)
                {
                    m_deploymentId = m_client.GetDeploymentId();
                }
                return m_deploymentId;
            }
        }

        /// <summary>
        /// Updates the status strip.
        /// </summary>
        private void UpdateStatus()
        {
            // Overwrites whatever an operation last wrote to the first label with m_status, the
            // text Init produced.
            toolStripStatusLabel1.Text = m_status;
            toolStripStatusLabel2.Text = m_bCouldConnect ?
                "Connected" : "Not connected";
            toolStripStatusLabel2.ForeColor = m_bCouldConnect ?
                Color.Green : Color.Red;
        }

        /// <summary>
        /// Do when the connection is successful.
        /// </summary>
        private void DoWhenConnected()
        {
            // Same sequence InitializeConnection runs after Init. When not connected, the
            // fingerprint is null and administrator mode is false, which makes UpdateMenuItems
            // disable every operation.
            m_hardwareFingerPrint = m_bCouldConnect ? m_client.GetHardwarefingerprint() : null;
            m_administratorMode = m_bCouldConnect ? m_client.CheckAdministratorMode() : false;

            txtBoxHWFP.Text = m_hardwareFingerPrint;

            ReadLicenseDataFromStore();

            UpdateStatus();
        }


        /// <summary>
        /// Current licence-type filter used by UpdateLicenseList and the export handlers. It is
        /// kept in step with cbxLicenseType by UpdateLicenseTypeList and by
        /// cbxLicenseType_SelectedIndexChanged, and falls back to FixedVolume when nothing is
        /// selected.
        /// </summary>
        private LicenseType m_LicenseType = LicenseType.FixedVolume;

        /// <summary>
        /// Written only through UpdatePageCount from GetFeatures; it is set to "0" for licences
        /// whose feature list lacks "Server".
        /// </summary>
        private string m_pageCount = "Not available";

        /// <summary>
        /// Maps feature codes from the service to display names. Codes not listed are shown
        /// unchanged. The PP and PPM entries are format strings whose {0} is filled by
        /// GetFeatureDisplayName from codes of the form "PP#n" and "PPM#n".
        /// </summary>
        private Dictionary<string, string> m_DisplayName = new Dictionary<string, string>
        {
            { "MTX",            "M-Text Engine"},
            { "MAT",            "Matrix Engine" },
            { "DOT",            "Dot-Matrix Engine" },
            { "MOR",            "MOR Engine" },
            { "PLUS2W",         "2 Way Voting Engine" },
            { "RER",            "RER Engine" },
            { "HNR",            "Handwritten Numbers Engine" },
            { "OMR",            "Optical Mark Engine" },
            { "BAR1D",          "Standard 1D Bar Engine" },
            { "BAR2D",          "Standard 2D Bar Engine" },
            { "AMPLIB",         "Premium 1D/2D Bar Engine" },
            { "Visuals",        "Visual Toolbox" },
            { "PDF",            "PDF/XPS Input/Output" },
            { "FormattedOutput", "Formatted Output" },
            { "Asian",          "Asian Engine" },
            { "FRX",            "Fireworx Engine" },
            { "PLUS3W",         "3 Way Voting Engine" },
            { "TTS",            "Text To Speech" },
            { "xFilters",       "Docx, xlsx, pptx output formats" },
            { "IPRO",           "IProPlus API" },
            { "JBIG",           "JBIG Input format" },
            { "DontCall",       "No online License Check" },
            { "Server",         "OCR Server" },
            { "THAI",           "Thai Engine" },
            { "Arabic",         "Arabic Engine" },
            { "Templates",      "Form Template processing" },
            { "FTE",            "Form Template Editor" },
            { "DocClsfr",       "Document Classifier" },
            { "PP",             "Page Pack: {0} pages" },
            { "PPM",            "Pages Per Month: {0} pages" },
        };

        /// <summary>
        /// The main form of the License Manager
        /// </summary>
        public MainForm()
        {
            // Must come first: InitializeConnection writes into the controls this creates.
            InitializeComponent();

            // Connects and fills every list before the form is first shown; it also runs the
            // product and version cascade.
            InitializeConnection();

            // Sizes are captured after the designer layout and data load, together with bInited.
            OrigWindowWidth = Size.Width;
            OrigWindowHeight = Size.Height;
            OrigLicensesViewHeight = listViewLicenses.Height;
            OrigFeaturesViewWidth = listBoxFeatures.Width;
            bInited = true;
        }

        /// <summary>
        /// Event handler when the main form is loaded.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            listViewLicenses.View = View.Details;

            // When connected, InitializeConnection has already set the menus and usage panel
            // through the selection cascade. When it could not connect, no cascade ran, so the
            // menu items and the collapsed usage panel are set here.
            if (!m_bCouldConnect)
            {
                UpdateMenuItems();
                UpdateUsageList(null);
            }
            this.Cursor = Cursors.Default;
            // CheckLog catches its own exceptions, so an unreachable service shows the log-error
            // text instead of failing the load.
            CheckLog();
        }

        /// <summary>
        /// Event handler when the main form is closing.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // EndConnection is called only after a successful Init; a client that never connected
            // is left alone.
            if (m_bCouldConnect)
            {
                m_client.EndConnection();
            }
        }

        /// <summary>
        /// Event handler when a product is selected.
        /// </summary>
        private void cbxProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after Items.Clear or when RefreshLicenseData sets SelectedIndex
            // to -1 to force a fresh change event.
            if (cbxProducts.SelectedItem == null)
                return;

            String product = (cbxProducts.SelectedItem == null) ? "" : cbxProducts.SelectedItem.ToString();
            List<String> versions = m_client.GetVersionList(product);

            // BeginUpdate and EndUpdate hold off redrawing while the version list is rebuilt.
            cbxVersions.BeginUpdate();
            cbxVersions.Items.Clear();

            if (versions.Count > 0)
            {
                foreach (String version in versions)
                {
                    cbxVersions.Items.Add(version);
                }
            }

            if (cbxVersions.Items.Count > 0)
            {
                // m_versionToSelect is the version RefreshLicenseData wants shown; otherwise the
                // first version wins. It is cleared right after, so later product changes fall
                // back to index 0. The Length call needs a non-null value, which is why
                // InitializeConnection resets the field before its first selection.
                if (m_versionToSelect.Length > 0 && cbxVersions.Items.Contains(m_versionToSelect))
                {
                    cbxVersions.SelectedIndex = cbxVersions.Items.IndexOf(m_versionToSelect);
                }
                else
                {
                    // Changing SelectedIndex raises cbxVersions_SelectedIndexChanged, which
                    // rebuilds the type filter, licence list and usage list; the items were just
                    // cleared, so the index always moves here from -1 and the event fires.
                    cbxVersions.SelectedIndex = 0;
                }
                m_versionToSelect = "";
            }

            cbxVersions.EndUpdate();
        }

        /// <summary>
        /// Event handler when a version is selected.
        /// </summary>
        private void cbxVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxVersions.SelectedItem == null)
                return;

            // Order matters: the type list runs first so m_LicenseType fits the new product and
            // version before UpdateLicenseList filters rows with it.
            UpdateLicenseTypeList();
            UpdateLicenseList();
            UpdateUsageList(null);
        }

        /// <summary>
        /// Rebuilds the licence-type combo box only when the set of types present changes. Types
        /// from the service's licences are ORed into one mask, types in the combo box into another.
        /// Example: one cloud and one OEM licence give 4 | 2 = 6; if the box showed only Fixed
        /// Volume (1), it is rebuilt with OEM and Page-based. An empty product clears the box and
        /// leaves m_LicenseType as it was.
        /// </summary>
        private void UpdateLicenseTypeList()
        {
            String product = cbxProducts.SelectedItem == null ? "" : cbxProducts.SelectedItem.ToString();
            String version = (cbxVersions.SelectedItem == null) ? "" : cbxVersions.SelectedItem.ToString();

            if (string.IsNullOrWhiteSpace(product))
            {
                cbxLicenseType.Items.Clear();
                return;
            }

            List<LicenseManagerClient.LicenseInfo> licenses = m_client.GetLicenseList(product, version);

            int licTypes = 0;
            foreach (var lic in licenses)
            {
                // Each licence counts as exactly one type: cloud wins first, then a licence whose
                // nonoem flag is false is OEM, and everything else is Fixed Volume.
                if (lic.cloud)
                    licTypes |= (int)LicenseType.Cloud;
                else if (!lic.nonoem)
                    licTypes |= (int)LicenseType.OEM;
                else
                    licTypes |= (int)LicenseType.FixedVolume;
            }

            int displayedTypes = 0;
            foreach (LicenseTypeItem item in cbxLicenseType.Items)
            {
                if (item.Type == LicenseType.OEM)
                    displayedTypes |= (int)LicenseType.OEM;
                else if (item.Type == LicenseType.Cloud)
                    displayedTypes |= (int)LicenseType.Cloud;
                else if (item.Type == LicenseType.FixedVolume)
                    displayedTypes |= (int)LicenseType.FixedVolume;
            }

            // Same types as shown: return early, leaving the current selection and m_LicenseType
            // untouched.
            if (licTypes == displayedTypes)
                return;


            // Remember the current choice so it can be restored after the rebuild.
            LicenseTypeItem selItem = (LicenseTypeItem)cbxLicenseType.SelectedItem;


            cbxLicenseType.Items.Clear();
            // Items are always added in the order OEM, Page-based, Fixed Volume, whatever order
            // the licences came in, so index 0 is the first of those present.
            if ((licTypes & (int)LicenseType.OEM) > 0)
                cbxLicenseType.Items.Add(new LicenseTypeItem(LicenseType.OEM));
            if ((licTypes & (int)LicenseType.Cloud) > 0)
                cbxLicenseType.Items.Add(new LicenseTypeItem(LicenseType.Cloud));
            if ((licTypes & (int)LicenseType.FixedVolume) > 0)
                cbxLicenseType.Items.Add(new LicenseTypeItem(LicenseType.FixedVolume));

            // Assigning SelectedIndex raises cbxLicenseType_SelectedIndexChanged, which itself
            // rebuilds the licence and usage lists, so the licence list can be rebuilt both here
            // and by the caller. The old item is a separate instance from the new ones; IndexOf
            // finds the new item of the same Type.
            if (cbxLicenseType.Items.Count == 0)
                cbxLicenseType.SelectedItem = null;
            else if (selItem == null)
                cbxLicenseType.SelectedIndex = 0;
            else if (cbxLicenseType.Items.IndexOf(selItem) > -1)
                cbxLicenseType.SelectedIndex = cbxLicenseType.Items.IndexOf(selItem);
            else
                cbxLicenseType.SelectedIndex = 0;

            // Sets m_LicenseType directly as well, which covers the empty case where no change
            // event runs; with no items it becomes FixedVolume.
            m_LicenseType = cbxLicenseType.SelectedItem == null ? LicenseType.FixedVolume : ((LicenseTypeItem)cbxLicenseType.SelectedItem).Type;

        }

        /// <summary>
        /// Update the license list.
        /// </summary>
        private void UpdateLicenseList()
        {
            // Without both a product and a version there is nothing to list, so the view is
            // emptied and the service is not called.
            if (cbxProducts.SelectedItem == null || cbxVersions.SelectedItem == null)
            {
                listViewLicenses.BeginUpdate();
                listViewLicenses.Items.Clear();
                listViewLicenses.EndUpdate();
                CheckLog();
                return;
            }

            String product = (cbxProducts.SelectedItem == null) ? "" : cbxProducts.SelectedItem.ToString();
            String version = (cbxVersions.SelectedItem == null) ? "" : cbxVersions.SelectedItem.ToString();
            ListViewItem itemToSelect = null;

            listViewLicenses.BeginUpdate();
            listViewLicenses.Items.Clear();

            // The service list is filtered again below with culture-aware CompareTo, so only rows
            // whose product and version match the selected text exactly are shown.
            List<LicenseManagerClient.LicenseInfo> licenses = m_client.GetLicenseList(product, version);
            foreach (var infoItem in licenses)
            {
                if (infoItem.product.CompareTo(product) != 0 || infoItem.version.CompareTo(version) != 0)
                    continue;

                // Type filter: OEM shows licences whose nonoem flag is false, Page-based shows
                // cloud licences, Fixed Volume shows licences with the fixedVolume flag. Each
                // licence is added at most once because it is checked in a single pass.
                if ((!infoItem.nonoem && m_LicenseType == LicenseType.OEM) ||
                    (infoItem.cloud && m_LicenseType == LicenseType.Cloud) ||
                    (infoItem.fixedVolume && m_LicenseType == LicenseType.FixedVolume))
                {
                    // Subitems follow the designer's columns: serial, SKU, type, activation date,
                    // expiration date, validity, then the key column. Tag keeps the LicenseInfo,
                    // which UpdateMenuItems and IsEnable cast back.
                    ListViewItem item = new ListViewItem(infoItem.sn);
                    item.Tag = infoItem;
                    item.SubItems.Add(infoItem.sku);
                    item.SubItems.Add(infoItem.type);
                    item.SubItems.Add(infoItem.activation);
                    item.SubItems.Add(infoItem.expiration);

                    bool isExpired = CheckIfExpired(infoItem.expiration);

                    // Validity text: an invalid licence shows the invalid string even if expired;
                    // a valid one shows expired when CheckIfExpired is true, otherwise valid.
                    item.SubItems.Add(infoItem.valid ? (isExpired ? m_ResMgr.GetString("IDS_ENTRY_EXPIRED") : m_ResMgr.GetString("IDS_ENTRY_VALID"))
                                     : m_ResMgr.GetString("IDS_ENTRY_INVALID"));
                    // The last column gets the node ID only for activated non-OEM or cloud
                    // licences; OEM and unactivated rows get an empty cell so the column count
                    // stays the same.
                    if (infoItem.activated && (infoItem.nonoem || infoItem.cloud))
                    {
                        item.SubItems.Add(infoItem.nodeID);
                    }
                    else
                    {
                        item.SubItems.Add("");
                    }

                    listViewLicenses.Items.Add(item);
                    // m_SNToSelect is the serial RefreshLicenseData wants selected; a matching row
                    // is remembered while the list is filled.
                    if (infoItem.sn.CompareTo(m_SNToSelect) == 0)
                    {
                        itemToSelect = item;
                    }
                }
            }

            // With no rows, m_SNToSelect is not cleared, so a pending serial can still be selected
            // by a later rebuild that does contain it.
            if (listViewLicenses.Items.Count > 0)
            {
                if (itemToSelect != null)
                {
                    // Selecting a row raises listViewLicenses_SelectedIndexChanged, which
                    // refreshes menus and the usage panel for that row.
                    itemToSelect.Selected = true;
                }
                else
                {
                    listViewLicenses.Items[0].Selected = true;
                }

                m_SNToSelect = "";
            }

            listViewLicenses.EndUpdate();

            // Menus and usage also run here for the case where the list ended up empty and no
            // selection event fired.
            UpdateMenuItems();
            UpdateUsageList(null);
            CheckLog();
        }

        /// <summary>
        /// Fills the usage-period list for one licence; a null serial means the serial of the first
        /// selected row. The panel is shown only when IsEnable(LicensesUsagePanel) is true, which
        /// needs exactly one selected licence with the pp or ppm flag whose product is not in
        /// ExcludedProductsFromPageCounting.
        /// </summary>
        private void UpdateUsageList(String serial)
        {

            if (IsEnable(ControlItemTypes.LicensesUsagePanel))
            {
                listViewUsage.Visible = true;
                splitContainerLicensesUsage.Panel2Collapsed = false;
            }
            else
            {
                listViewUsage.Visible = false;
                splitContainerLicensesUsage.Panel2Collapsed = true;
            }

            // A hidden panel is emptied and the service is not queried at all.
            if (!listViewUsage.Visible)
            {
                listViewUsage.BeginUpdate();
                listViewUsage.Items.Clear();
                listViewUsage.EndUpdate();
                CheckLog();
                return;
            }

            String sn = serial;
            if (sn == null && listViewLicenses.SelectedItems.Count > 0)
            {
                // SubItems[0] is the serial column written by UpdateLicenseList.
                sn = listViewLicenses.SelectedItems[0].SubItems[0].Text;
            }

            if (sn == null)
            {
                listViewUsage.BeginUpdate();
                listViewUsage.Items.Clear();
                listViewUsage.EndUpdate();
                CheckLog();
                return;
            }

            listViewUsage.BeginUpdate();
            listViewUsage.Items.Clear();

            var lic = m_client.GetUsageInfo(sn);
            LastSelectedLicense = lic;
            // Periods are listed only for a licence with an activation date; an unactivated or
            // unknown licence leaves the list empty.
            if (lic != null && lic.ActivationDate.HasValue)
            {
                // Pages still available on the whole licence; for example PageCount 1000 and
                // UsedPageCount 300 give 700. The PPM branch below reduces it period by period.
                long toDistribute = lic.PageCount - lic.UsedPageCount;
                foreach (var pi in lic.Periods)
                {
                    ListViewItem item = new ListViewItem(pi.PeriodId.ToString());
                    item.Tag = pi;
                    // Dates are built by hand as month/day/year, so they do not follow the user's
                    // culture.
                    item.SubItems.Add(string.Format("{0}/{1}/{2}", pi.PeriodStart.Month, pi.PeriodStart.Day, pi.PeriodStart.Year));
                    item.SubItems.Add(string.Format("{0}/{1}/{2}", pi.PeriodEnd.Month, pi.PeriodEnd.Day, pi.PeriodEnd.Year));
                    item.SubItems.Add(pi.UsedPeriodPageCount.ToString());

                    long pagesLeft = 0;
                    // Pages-left per model. Cloud: every period shows the same licence-wide
                    // remainder, never below 0. PPM: a period that already ended shows 0;
                    // otherwise it gets the smaller of its own unused quota and what is still
                    // undistributed, in list order. Example: 700 left, first current period quota
                    // 500 used 100 gets 400 (300 left); the next, quota 500 used 0, gets 300; any
                    // after that get 0. Other models show 0.
                    if (lic.Model == ZenriLio.Service.Repository.LicenseModel.Cloud)
                    {
                        pagesLeft = Math.Max(0, toDistribute);
                    }
                    else if (lic.Model == ZenriLio.Service.Repository.LicenseModel.PPM)
                    {
                        var now = DateTime.Now;
                        // Comparison uses local time, DateTime.Now, against the period's stored
                        // end.
                        if (pi.PeriodEnd < now)
                            pagesLeft = 0;
                        else
                        {
                            pagesLeft = Math.Max(0, Math.Min(pi.PeriodPageCount - pi.UsedPeriodPageCount, toDistribute));
                            toDistribute -= pagesLeft;
                        }
                    }

                    item.SubItems.Add(pagesLeft.ToString());
                    // Last column shows the period's state enum name.
                    item.SubItems.Add(pi.State.ToString());

                    if (pi.PeriodPageCount <= pi.UsedPeriodPageCount)
                    {
                        ListViewItem.ListViewSubItem statusToolTip = new ListViewItem.ListViewSubItem(item, "quota is over");
                        statusToolTip.Tag = 1;
                        item.SubItems.Add(statusToolTip);
                    }

                    listViewUsage.Items.Add(item);
                }
            }
            listViewUsage.EndUpdate();

            CheckLog();
        }

        /// <summary>
        /// Unparsable or empty text is treated as not expired. Parsing uses the current culture. A
        /// date equal to today already counts as expired: today's date gives CompareTo 0, which is
        /// &lt;= 0.
        /// </summary>
        private bool CheckIfExpired(string dateString)
        {
            DateTime expirationDate;
            if (!DateTime.TryParse(dateString, out expirationDate))
            {
                return false;
            }

            return expirationDate.CompareTo(DateTime.Today) <= 0;
        }

        /// <summary>
        /// Event handler when the license selection changes.
        /// </summary>
        private void listViewLicenses_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Menus first, since they depend on the new selection; the usage list then follows the
            // same selection.
            UpdateMenuItems();
            UpdateUsageList(null);
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the new filter, adjusts the key column header and the read-only text box to what
        /// that type uses, then rebuilds the licence list. The Cloud case reads DeploymentId, which
        /// asks the service on its first use.
        /// </summary>
        private void cbxLicenseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_LicenseType = cbxLicenseType.SelectedItem == null ? LicenseType.FixedVolume : ((LicenseTypeItem)cbxLicenseType.SelectedItem).Type;

            switch (m_LicenseType)
            {
                case LicenseType.FixedVolume:
                    // The last licence column shows different data per type, so its header text
                    // changes with the filter.
                    chEncryptedKey.Text = "HWFP";
                    txtBoxHWFP.Visible = true;
                    labelHWFP.Visible = true;
                    txtBoxHWFP.Text = m_hardwareFingerPrint;
                    labelHWFP.Text = "Hardware Fingerprint:";
                    break;

                case LicenseType.OEM:
                    chEncryptedKey.Text = "Encrypted Key";
                    txtBoxHWFP.Visible = false;
                    labelHWFP.Visible = false;
                    break;

                case LicenseType.Cloud:
                    chEncryptedKey.Text = "Deployment ID";
                    txtBoxHWFP.Visible = true;
                    txtBoxHWFP.Text = DeploymentId;
                    labelHWFP.Visible = true;
                    labelHWFP.Text = "Deployment ID:";
                    break;
            }

            UpdateLicenseList();
            UpdateUsageList(null);
        }

        private void RefreshConnectedClientCount()
        {
            // The service returns the count as text; called from GetFeatures and when the count
            // box is clicked.
            txtBoxClientCount.Text = m_client.GetClientCount();
        }

        /// <summary>
        /// Read all data of license files in the RAMS directory.
        /// </summary>
        private void ReadLicenseDataFromStore()
        {
            // All views are emptied first, so nothing stale remains if the store read returns 0 or
            // the later calls fail.
            cbxProducts.Items.Clear();
            cbxVersions.Items.Clear();
            listViewLicenses.Items.Clear();
            listBoxFeatures.Items.Clear();
            listViewUsage.Items.Clear();
            cbxProducts.Update();
            cbxVersions.Update();
            UpdateMenuItems();
            UpdateUsageList(null);

            // The service returns how many licences it read; 0 or less leaves the product list
            // empty.
            int num = m_client.ReadLicenseDataFromStore();

            if (num > 0)
            {
                cbxProducts.BeginUpdate();

                List<String> products = m_client.GetProductList();

                if (products.Count > 0)
                {
                    foreach (String product in products)
                    {
                        cbxProducts.Items.Add(product);
                    }
                }

                cbxProducts.EndUpdate();

                if (cbxProducts.Items.Count > 0)
                {
                    // ComboBox.Select(start, length) selects characters of the editable text; it
                    // does not pick an item or raise SelectedIndexChanged. InitializeConnection
                    // and RefreshLicenseData set SelectedIndex themselves to start the cascade.
                    cbxProducts.Select(0, 1);
                }
            }

            // The count written here is overwritten by UpdateStatus when this runs inside
            // InitializeConnection.
            toolStripStatusLabel1.Text = string.Format(m_ResMgr.GetString("IDS_STS_NUM_OF_LICENSES_READ"), num);
        }

        /// <summary>
        /// Refresh the data in RAMS regarding a list of license files.
        /// </summary>
        private void RefreshLicenseData(List<String> serialList)
        {
            // Re-reads each serial from the service, adds unseen products to the combo box, and
            // records the last successful serial's product, version and serial as the pending
            // selection. A null list means the client's first licence, or nothing if it has none.
            // Failures for one serial are swallowed so the rest are still processed.
            List<String> serials = serialList;
            String productToSelect = "";

            if (serials == null)
            {
                LicenseManagerClient.LicenseInfo info = m_client.GetFirstLicense();
                if (info != null)
                {
                    serials = new List<String>() { info.sn };
                }
                else
                {
                    serials = new List<string>();
                }
            }

            foreach (String sn in serials)
            {
                try
                {
                    LicenseManagerClient.LicenseInfo infoItem = m_client.UpdateLicenseInfo(sn);
                    if (infoItem != null)
                    {
                        if (!cbxProducts.Items.Contains(infoItem.product))
                        {
                            cbxProducts.Items.Add(infoItem.product);
                        }
                        productToSelect = infoItem.product;
                        m_versionToSelect = infoItem.version;
                        m_SNToSelect = infoItem.sn;
                    }
                }
                catch
                {
                }
            }
            
            // Setting -1 and then the real index forces SelectedIndexChanged even when that
            // product was already selected, so the version list reloads and the pending version
            // and serial get applied. Example: serial X of product P, version 2 ends with P, 2 and
            // row X selected. The product was added above if missing, so IndexOf finds it.
            if (productToSelect.Length > 0)
            {
                cbxProducts.SelectedIndex = -1;
                cbxProducts.SelectedIndex = cbxProducts.Items.IndexOf(productToSelect);
            }
        }

        /// <summary>
        /// Sets menu enablement and the features list for the current licence selection. Outside
        /// administrator mode every operation item is disabled, and features are shown only for a
        /// single selected row the client knows. In administrator mode each item follows IsEnable,
        /// and a single selection also loads features and usage for that serial.
        /// </summary>
        private void UpdateMenuItems()
        {
            listBoxFeatures.Items.Clear();

            // User mode -  NOT LicAdministratorMode -  is supported too.
            if (!m_administratorMode)
            {
                activateToolStripMenuItem.Enabled = false;
                removeToolStripMenuItem.Enabled = false;
                loadToolStripMenuItem.Enabled = false;
                downloadToolStripMenuItem.Enabled = false;
                exportForManualActivationToolStripMenuItem.Enabled = false;
                exportOEMLicensesToolStripMenuItem.Enabled = false;
                prepareLicensesForMovingToolStripMenuItem.Enabled = false;

                if (listViewLicenses.SelectedItems.Count > 0)
                {
                    ListViewItem item = listViewLicenses.SelectedItems[0];
                    LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(item.Text);
                    // A known licence with more than one row selected also clears the feature
                    // list; features are shown only for a single selection.
                    if (info != null && listViewLicenses.SelectedItems.Count == 1)
                    {
                        GetFeatures(info.sn);
                    }
                    else
                    {
                        listBoxFeatures.BeginUpdate();
                        listBoxFeatures.Items.Clear();
                        listBoxFeatures.EndUpdate();
                    }
                }
            }
            else
            {
                // For LicAdminMode
                loadToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.LoadLicense);
                downloadToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.DownloadLicense);
                activateToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.ActivateLicense);
                removeToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.RemoveLicense);
                exportForManualActivationToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.PrepareLicensesForManualActivation);
                exportOEMLicensesToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.PrepareLicensesForOEMDistribution);
                prepareLicensesForMovingToolStripMenuItem.Enabled = IsEnable(ControlItemTypes.PrepareLicensesForMoving);

                if (listViewLicenses.SelectedItems.Count == 1)
                {
                    // Tag always holds the LicenseInfo set by UpdateLicenseList, so the serial is
                    // taken from there, not from the row text.
                    var sn = ((LicenseManagerClient.LicenseInfo)listViewLicenses.SelectedItems[0].Tag).sn;
                    GetFeatures(sn);
                    UpdateUsageList(sn);
                }
                else
                {
                    listBoxFeatures.BeginUpdate();
                    listBoxFeatures.Items.Clear();
                    listBoxFeatures.EndUpdate();
                }
            }
        }


        private void UpdatePageCount(string PageCount)
        {
            m_pageCount = PageCount;
        }

        /// <summary>
        /// Null becomes "" and blank text is returned unchanged. Exact codes are looked up first,
        /// then the "PP#" and "PPM#" prefixes: "PP#5000" becomes "Page Pack: 5000 pages", "PPM#200"
        /// becomes "Pages Per Month: 200 pages". "PPM#200" does not match "PP#" because its third
        /// character is M, so the checks cannot collide.
        /// </summary>
        private string GetFeatureDisplayName(string feature)
        {
            string result = feature ?? "";
            if (string.IsNullOrWhiteSpace(feature))
                return result;

            if (m_DisplayName.ContainsKey(feature))
            {
                result = m_DisplayName[feature];
            }
            else if (feature.StartsWith("PP#"))
            {
                result = String.Format(m_DisplayName["PP"], feature.Substring(3));
            }
            else if (feature.StartsWith("PPM#"))
            {
                result = String.Format(m_DisplayName["PPM"], feature.Substring(4));
            }

            return result;
        }

        /// <summary>
        /// Translates every feature code to its display name, sorts the names with the default
        /// string comparer, and fills the list box. It also updates m_pageCount and the
        /// connected-client count, so each single selection costs extra service calls.
        /// </summary>
        private void GetFeatures(String serial)
        {
            var look = from f in m_client.GetFeatureList(serial)
                       select GetFeatureDisplayName(f)
                            into f
                       orderby f ascending
                       select f;

            List<String> features = look.ToList();

            listBoxFeatures.BeginUpdate();
            listBoxFeatures.Items.Clear();

            if (features.Count > 0)
            {
                foreach (String feature in features)
                {
                    listBoxFeatures.Items.Add(feature);
                }
            }

            if (features.Contains(GetFeatureDisplayName("Server")))
            {
                UpdatePageCount(m_client.GetPageCount(serial));
            }
            else
            {
                UpdatePageCount("0");
            }

            // The client count is refreshed with every feature load, not only on demand.
            RefreshConnectedClientCount();
            listBoxFeatures.EndUpdate();
        }

        /// <summary>
        /// Checks the raw feature codes, not display names, so it matches the "DontCall" code
        /// itself.
        /// </summary>
        private bool CheckDontCall(String serial)
        {
            List<String> features = m_client.GetFeatureList(serial);
            return features.Contains("DontCall");
        }

        /// <summary>
        /// All the initial elements for the GUI application.
        /// </summary>
        public void InitializeConnection()
        {
            // Keeps all control access on the UI thread: a call from another thread is re-run
            // through Invoke, which blocks until it completes.
            if (InvokeRequired)
            {
                MethodInvoker action = new MethodInvoker(this.InitializeConnection);
                Invoke(action);
                return;
            }

            // The flag is cleared before Init so a failed reconnect leaves the status as not
            // connected.
            m_bCouldConnect = false;
            m_client = new LicenseManagerClient(this);
            System.Reflection.Assembly assembly = this.GetType().Assembly;
            // Base name of the embedded resources; every IDS_ key used by the handlers is read
            // through this manager, and ResourceManager.GetString returns null for a missing key.
            m_ResMgr = new System.Resources.ResourceManager("NLT.Properties.Resources", assembly);

            // Init reports success and fills m_status with the text that UpdateStatus later shows.
            m_bCouldConnect = m_client.Init(out m_status);

            m_hardwareFingerPrint = m_bCouldConnect ? m_client.GetHardwarefingerprint() : null;
            m_administratorMode = m_bCouldConnect ? m_client.CheckAdministratorMode() : false;

            txtBoxHWFP.Text = m_hardwareFingerPrint;

            ReadLicenseDataFromStore();

            UpdateStatus();

            // These must be reset before the selection below, because
            // cbxProducts_SelectedIndexChanged reads m_versionToSelect.Length and is raised by
            // that selection; on the first run both fields are still null at this point.
            m_versionToSelect = "";
            m_SNToSelect = "";

            if (cbxProducts.Items.Count > 0)
            {
                // Selecting the first product starts the cascade that fills versions, types,
                // licences and usage.
                cbxProducts.SelectedIndex = 0;
                cbxVersions.SelectedIndex = 0;
            }
       }

        /// <summary>
        /// Reads the chosen package file fully into memory, lets PackageContents.Import parse it,
        /// then routes by content type: full package to loadLicense, OEM transfer to importPackage,
        /// transfer to loadTransferPackage. An unsupported version, a read or parse exception, or
        /// an unknown type shows an error and returns. No finally is used, so every early return
        /// resets the cursor itself.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = m_ResMgr.GetString("IDS_CAPTION_IMPORT");
            openFileDialog.Filter = m_ResMgr.GetString("IDS_FILTER_LICENSE_PACKAGE");
            openFileDialog.InitialDirectory = "";
            openFileDialog.CheckFileExists = true;
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {

                this.Cursor = Cursors.WaitCursor;
                MemoryStream inputStream;
                ZenriLio.PackageContents packageContents;
                try
                {
                    using (var inputFileStream = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read))
                    {
                        inputStream = new MemoryStream();
                        inputFileStream.CopyTo(inputStream);
                        packageContents = new ZenriLio.PackageContents();
                        if (!packageContents.Import(inputStream))
                        {
                            String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                            String strErrMsg = m_ResMgr.GetString("IDS_ERR_UNSUPPORTED_PACKAGE_VERSION");
                            MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                    String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                    String strErrMsg = m_ResMgr.GetString("IDS_ERR_LOAD_PACKAGE");
                    MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // packageContents is always assigned here, because every failure path above
                // returns.
                switch(packageContents.ContentType)
                {
                    case ZenriLio.PackageContentType.FullPackage:
                        loadLicense(packageContents);
                        break;

                    case ZenriLio.PackageContentType.OemTransferPackage:
                        importPackage(packageContents);
                        break;

                    case ZenriLio.PackageContentType.TransferPackage:
                        loadTransferPackage(packageContents, openFileDialog.FileName);
                        break;

                    default:
                        String captionError = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strErrorMessage = m_ResMgr.GetString("IDS_ERR_LOAD_PACKAGE");
                        MessageBox.Show(this, strErrorMessage, captionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Cursor = Cursors.Default;
                        return;
                }
                this.Cursor = Cursors.Default;
            }
            CheckLog();
        }

        /// <summary>
        /// Loads only the first licence of the package; FirstOrDefault gives null for an empty
        /// dictionary and that null is passed on. A non-empty serial counts as success and is
        /// refreshed so it becomes the selected row.
        /// </summary>
        private void loadLicense(ZenriLio.PackageContents packageContents)
        {
            String serialNumber = "";
            try
            {
                serialNumber = m_client.LoadLicense(packageContents.Licenses.Values.FirstOrDefault());
            }
            catch (Exception)
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_ERR_LOAD");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }

            // After an exception the serial is still "", so that path also reaches the else
            // branch.
            if (serialNumber.Length > 0)
            {
                List<String> serials = new List<String>();
                serials.Add(serialNumber);
                RefreshLicenseData(serials);
                toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_LOAD_OK");
            }
            else
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_ERR_LOAD");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DownloadForm supplies the serial to fetch; DownloadLicense returns the loaded serial, or
        /// an empty string taken as failure.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DownloadForm dlForm = new DownloadForm();
            if (dlForm.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                String serialNumber = m_client.DownloadLicense(dlForm.m_serialNumber);

                if (serialNumber.Length > 0)
                {
                    List<String> serials = new List<String>();
                    serials.Add(serialNumber);
                    RefreshLicenseData(serials);
                    toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_DOWNLOAD_OK");
                }
                else
                {
                    String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                    String strErrMsg = m_ResMgr.GetString("IDS_ERR_DOWNLOAD");
                    MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = Cursors.Default;
            }
            CheckLog();
        }

        private void importPackage(ZenriLio.PackageContents packageContents)
        {
            bool registered;
            // Registration failure and returned serials are handled separately: an error can be
            // shown and the licences that were imported still refreshed.
            var serials = m_client.ImportPackage(packageContents, out registered);

            if (!registered)
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_ERR_IMPORT");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (serials.Count > 0)
            {
                RefreshLicenseData(serials);
            }

            // Status reports how many serials came back, including 0.
            toolStripStatusLabel1.Text = string.Format(m_ResMgr.GetString("IDS_STS_NUM_OF_LICENSES_IMPORTED"), serials.Count);
        }

        /// <summary>
        /// Exports only selected licences that are not activated yet. The key is the hardware
        /// fingerprint, except under the OEM filter, where the user enters one in InputKeyForm,
        /// which starts from the fingerprint. Cancelling that form or the save dialog returns;
        /// cancelling the form skips CheckLog.
        /// </summary>
        private void exportForManualActivationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.Items.Count < 1)
                return;

            List<String> serialList = new List<String>();
            foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
            {
                LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                if (info != null && !info.activated)
                {
                    serialList.Add(info.sn);
                }
            }

            if (serialList.Count > 0)
            {
                var hwVal = m_client.GetHardwarefingerprint();
                if (m_LicenseType == LicenseType.OEM)
                {
                    var oemForm = new InputKeyForm(m_client.GetHardwarefingerprint());
                    if (oemForm.ShowDialog() != DialogResult.OK)
                        return;

                    hwVal = oemForm.Value;
                }

                String filter = m_ResMgr.GetString("IDS_FILTER_ZIP");
                String caption = m_ResMgr.GetString("IDS_CAPTION_EXPORT");
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Title = caption;
                saveFileDialog.Filter = filter;
                saveFileDialog.InitialDirectory = "";
                saveFileDialog.DefaultExt = "zip";
                // Default file name is built from the combo texts, for example
                // Product_Version.zip.
                saveFileDialog.FileName = cbxProducts.Text + "_" + cbxVersions.Text + ".zip";
                saveFileDialog.OverwritePrompt = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The OEM flag comes from the type filter, not from the licences, so it
                    // matches the key chosen above.
                    if (!m_client.ExportLicenses(serialList, saveFileDialog.FileName, m_LicenseType == LicenseType.OEM, hwVal))
                    {
                        String strCap = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strErrMsg = m_ResMgr.GetString("IDS_ERR_EXPORT");
                        MessageBox.Show(this, strErrMsg, strCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_EXPORT_OK");
                        String strCap = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strMsgMsg = string.Format(m_ResMgr.GetString("IDS_INFO_EXPORT"), saveFileDialog.FileName);
                        MessageBox.Show(this, strMsgMsg, strCap, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_WRN_EXPORT_NOFILES");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CheckLog();
        }

        /// <summary>
        /// The user enters a key, the service encrypts it, and only selected licences that are OEM,
        /// activated, and have a node ID equal to that encrypted key are exported. Example: key K
        /// encrypts to E; rows whose node ID is E qualify. A failed encryption returns after
        /// CheckLog.
        /// </summary>
        private void exportOEMLicensesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.Items.Count < 1)
                return;

            List<String> serialList = new List<String>();

            var oemForm = new InputKeyForm(m_client.GetHardwarefingerprint());
            if (oemForm.ShowDialog() != DialogResult.OK)
                return;
            var val = oemForm.Value;

            String encryptedKey = null;
            try
            {
                encryptedKey = m_client.EncryptKey(val);
            }
            catch
            {
                CheckLog();
                return;
            }

            foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
            {
                LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                if (info != null && !info.nonoem && info.activated && encryptedKey == info.nodeID)
                {
                    serialList.Add(info.sn);
                }
            }

            if (serialList.Count > 0)
            {
                String filter = m_ResMgr.GetString("IDS_FILTER_ZIP");
                String caption = m_ResMgr.GetString("IDS_CAPTION_EXPORT");
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Title = caption;
                saveFileDialog.Filter = filter;
                saveFileDialog.InitialDirectory = "";
                saveFileDialog.FileName = cbxProducts.Text + "_" + cbxVersions.Text + ".lcxz";
                saveFileDialog.DefaultExt = "lcxz";
                saveFileDialog.OverwritePrompt = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The key is passed as the user typed it; the encrypted form was only used to
                    // choose licences.
                    if (!m_client.ExportOEMLicenses(serialList, saveFileDialog.FileName, val))
                    {
                        String strCap = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strErrMsg = m_ResMgr.GetString("IDS_ERR_EXPORT");
                        MessageBox.Show(this, strErrMsg, strCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_EXPORT_OK");
                    }
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_WRN_OEM_EXPORT_NOFILES");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CheckLog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Two passes over the selection. The first notes whether any licence is OEM or cloud and
        /// stops at the first irreversible one (DontCall feature, OEM, Beta or Evaluation type), so
        /// rows after it do not add to the OEM or cloud flags. The second activates each
        /// non-activated licence with one shared key. The finally block restores the cursor and
        /// runs CheckLog on every exit, including a cancel.
        /// </summary>
        private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.SelectedItems.Count == 0)
                return;

            this.Cursor = Cursors.WaitCursor;

            try
            {
                List<String> activated = new List<String>();
                List<String> activatedPkgs = new List<String>();
                bool bCouldNotActivate = false;
                bool bOEM = false;
                bool bCloud = false;

                foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
                {
                    LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                    if (info != null)
                    {
                        if (!info.nonoem)
                            bOEM = true;
                        if (info.cloud)
                            bCloud = true;
                        if (CheckDontCall(listItem.Text) || !info.nonoem || info.type == "Beta" || info.type == "Evaluation")
                        {
                            bCouldNotActivate = true;
                            break;
                        }
                    }
                }

                if (bCouldNotActivate)
                {
                    // An irreversible activation needs OK; any other answer returns, and the
                    // finally block still runs.
                    DialogResult res = MessageBox.Show(this,
                     m_ResMgr.GetString("IDS_WRN_IRREVERSIBLE_ACTIVATION"),
                     m_ResMgr.GetString("IDS_WND_CAPTION"),
                     MessageBoxButtons.OKCancel);

                    if (res != DialogResult.OK)
                        return;
                }
                // Key precedence: any cloud licence uses the deployment ID; otherwise any OEM
                // licence uses a key typed by the user; otherwise the hardware fingerprint.
                String hwVal = "";
                if (bCloud)
                {
                    hwVal = m_client.GetDeploymentId();
                }
                else if (bOEM)
                {
                    var oemForm = new InputKeyForm(m_client.GetHardwarefingerprint());
                    if (oemForm.ShowDialog() != DialogResult.OK)
                        return;

                    hwVal = oemForm.Value;
                }
                else
                {
                    hwVal = m_client.GetHardwarefingerprint();
                }

                foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
                {
                    LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                    // Already activated licences are skipped, so a mixed selection activates only
                    // the rest.
                    if (info != null && !info.activated)
                    {
                        if (m_client.ActivateLicense(info.sn, hwVal))
                        {
                            activated.Add(info.sn);
                            if (!info.nonoem)
                                activatedPkgs.Add(info.sn);
                            toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_ACTIVATE_OK");
                        }
                        else
                        {
                            String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                            String strErrMsg = string.Format(m_ResMgr.GetString("IDS_ERR_COULD_NOT_ACTIVATE"), info.filepath);
                            MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK);
                        }
                    }
                }
                if (activated.Count > 0)
                {
                    // Only successful serials are refreshed; the last one becomes the selected
                    // row.
                    RefreshLicenseData(activated);
                }

            }
            finally
            {
                this.Cursor = Cursors.Default;
                CheckLog();
            }
        }

        /// <summary>
        /// Deactivates each selected activated licence, reporting failures one by one. Any success
        /// reloads the whole store instead of refreshing single serials, then selects the first
        /// licence again.
        /// </summary>
        private void deactivateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.SelectedItems.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                bool bSuccess = false;
                foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
                {
                    LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                    if (info != null && info.activated)
                    {
                        if (m_client.DeactivateLicense(info.sn))
                        {
                            bSuccess = true;
                            toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_DEACTIVATE_OK");
                        }
                        else
                        {
                            String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                            String strErrMsg = string.Format(m_ResMgr.GetString("IDS_ERR_COULD_NOT_DEACTIVATE"), info.filepath);
                            MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK);
                        }
                    }
                }
                if (bSuccess)
                {
                    ReadLicenseDataFromStore();
                    RefreshLicenseData(null);
                }
                this.Cursor = Cursors.Default;
            }
            CheckLog();
        }

        /// <summary>
        /// Removes the selected licences, optionally saving copies to a folder first. An activated,
        /// unexpired cloud licence blocks the whole removal unless the usage data shows every page
        /// used: PageCount 1000 with 999 used blocks, 1000 used allows, and unknown usage blocks.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.SelectedItems.Count > 0)
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strWarning = m_ResMgr.GetString("IDS_WRN_REMOVE");

                List<LicenseManagerClient.LicenseInfo> infos = new List<LicenseManagerClient.LicenseInfo>();
                foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
                {
                    LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                    infos.Add( info);
                }

                foreach (var info in infos)
                {
                    if (info.cloud && info.activated && !CheckIfExpired(info.expiration))
                    {
                        var usage = m_client.GetUsageInfo(info.sn);
                        if (usage==null || usage.UsedPageCount < usage.PageCount)
                        {
                            strWarning = string.Format(m_ResMgr.GetString("IDS_ERROR_REMOVE_CLOUD"), info.sn);
                            MessageBox.Show(this, strWarning, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }


                // Yes saves copies to a folder before removing, No removes without copies, Cancel
                // aborts.
                DialogResult result = MessageBox.Show(this,
                    strWarning, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                if (result == DialogResult.Yes)
                {
                    // Cancelling the folder dialog aborts the removal; nothing has been changed
                    // yet.
                    var folderBrowser = new FolderBrowserDialog();
                    if (folderBrowser.ShowDialog() == DialogResult.Cancel)
                        return;

                    var targetDir = folderBrowser.SelectedPath;
                    if (string.IsNullOrWhiteSpace(targetDir) || !Directory.Exists(targetDir))
                    {
                        strWarning = m_ResMgr.GetString("IDS_ERR_FOLDER_DOESNT_EXISTS");
                        MessageBox.Show(this, strWarning, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // First make sure that there would be no over-writes because then the renames
                    // after deletion would fail
                    foreach (var info in infos)
                    {
                        var infoFileFO = new FileInfo(info.filepath);
                        var targetPath = Path.Combine(targetDir, infoFileFO.Name);

                        if (File.Exists(targetPath))
                        {
                            strWarning = string.Format(m_ResMgr.GetString("IDS_ERR_FILE_ALREADY_EXISTS"), targetPath);
                            MessageBox.Show(this, strWarning, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // Write the distributable part to a file
                    foreach (var info in infos)
                    {
                        // Each copy gets the file name of the licence's own file path, with
                        // content fetched from the service. The first failure aborts before any
                        // licence is removed; copies already written stay on disk.
                        try
                        {
                            var infoFileFO = new FileInfo(info.filepath);
                            var srcXml = m_client.GetXMLContentFromService(info.sn);  // Makes sure that If a 'pure' xml file is removed, then it can also be copied properly
                            File.WriteAllText(Path.Combine(targetDir, infoFileFO.Name), srcXml);
                        }
                        catch (Exception ex)
                        {
                            strWarning = string.Format(m_ResMgr.GetString("IDS_ERR_CANNOT_COPY_LICENSE"), info.sn, Environment.NewLine, ex.Message);
                            MessageBox.Show(this, strWarning, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                bool bSuccess = false;
                this.Cursor = Cursors.WaitCursor;
                // Removal runs per licence, so some can succeed while others fail; each failure
                // gets its own message.
                foreach (var info in infos)
                {
                    if (info != null)
                    {
                        if (!m_client.RemoveLicense(info.sn))
                        {
                            strWarning = string.Format(m_ResMgr.GetString("IDS_ERR_COULD_NOT_REMOVE"), info.filepath);
                            MessageBox.Show(this, strWarning, caption, MessageBoxButtons.OK);
                        }
                        else
                        {
                            bSuccess = true;
                            toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_REMOVE_OK");
                        }
                    }
                }
                if (bSuccess)
                {
                    // After a success: reload the store, select the first licence again, then
                    // rebuild the type filter for the selection.
                    ReadLicenseDataFromStore();
                    RefreshLicenseData(null);
                    UpdateLicenseTypeList();
                }
                this.Cursor = Cursors.Default;
            }
            CheckLog();
        }

        /// <summary>
        /// Also wired to clicks on the error-log label. An empty log shows an information message;
        /// otherwise the text is written to a new temp file and opened with the shell's default
        /// program for .txt. Each viewing creates a new file, and they are not deleted afterwards.
        /// </summary>
        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String strErrorLogText = m_client.ReadLog();
                if (strErrorLogText.Length == 0)
                {
                    MessageBox.Show(this, m_ResMgr.GetString("IDS_INFO_NO_LOG"),
                        m_ResMgr.GetString("IDS_WND_CAPTION"), MessageBoxButtons.OK);
                    return;
                }

                var logTempDir = Path.Combine(Path.GetTempPath(), COMMONAPPDATARELATIVE);
                Directory.CreateDirectory(logTempDir);
                // Random().Next() gives a non-negative int, so names look like errorlog123456.txt.
                var logTempFile = Path.Combine(logTempDir, string.Format(ERRORLOGFILENAME, new Random().Next()));
                File.WriteAllText(logTempFile, strErrorLogText);
                Process.Start(logTempFile);
            }
            catch
            {
                MessageBox.Show(this, m_ResMgr.GetString("IDS_ERR_COULD_NOT_READ_LOG"),
                    m_ResMgr.GetString("IDS_WND_CAPTION"), MessageBoxButtons.OK);
            }
            CheckLog();
        }

        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure shows an error; either way CheckLog updates the label afterwards.
                m_client.ClearLog();
            }
            catch
            {
                MessageBox.Show(this, m_ResMgr.GetString("IDS_ERR_COULD_NOT_CLEAR_LOG"),
                    m_ResMgr.GetString("IDS_WND_CAPTION"), MessageBoxButtons.OK);
            }
            CheckLog();
        }

        /// <summary>
        /// Sets the log label: red "has log" text when the service reports entries, green
        /// otherwise, and red error text when the check throws. Called at the end of most handlers
        /// so the label reflects each operation.
        /// </summary>
        private void CheckLog()
        {
            try
            {
                var hasLog = m_client.CheckLog();
                labelErrorLog.Text = hasLog ? m_ResMgr.GetString("IDS_LABEL_HAS_LOG") : m_ResMgr.GetString("IDS_LABEL_NO_LOG");
                labelErrorLog.ForeColor = hasLog ? Color.Red : Color.ForestGreen;
            }
            catch
            {
                labelErrorLog.Text = m_ResMgr.GetString("IDS_LABEL_LOG_ERROR");
                labelErrorLog.ForeColor = Color.Red;
            }
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog shares this form's client and resource manager.
            SettingsDialog dlg = new SettingsDialog(m_client, m_ResMgr);
            dlg.ShowDialog();
        }

        private void createNLCLcfgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The configuration text comes from the service before any dialog opens, so a
                // service failure shows the error without prompting for a file.
                String clientCfg_text = m_client.CreateNLCLcfg();

                // Save As dialog
                var sfd = new SaveFileDialog();
                sfd.Title = "Save NLCL.cfg";
                sfd.FileName = "NLCL.cfg";
                sfd.AddExtension = true;
                sfd.Filter = "NCLS Client config file (*.cfg)|*.cfg";
                sfd.DefaultExt = "cfg";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    StreamWriter sw = System.IO.File.CreateText(sfd.FileName);
                    // WriteLine adds a line break after the service text.
                    sw.WriteLine(clientCfg_text);
                    sw.Close();
                }
            }
            catch
            {
                MessageBox.Show(this, m_ResMgr.GetString("IDS_ERR_COULD_NOT_CREATE_NLCLCFG"),
                    m_ResMgr.GetString("IDS_WND_CAPTION"), MessageBoxButtons.OK);
            }
            CheckLog();
        }

        /// <summary>
        /// Display the about box. 
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about box gets the client so it can query it.
            AboutBox dlg = new AboutBox(m_client);
            dlg.ShowDialog();
        }

        private void txtBoxClientCount_Click(object sender, EventArgs e)
        {
            // Clicking the read-only count box refreshes the number on demand.
            RefreshConnectedClientCount();
        }

        private void buttonRefreshLog_Click(object sender, EventArgs e)
        {
        }

        private void loadLicensePackageToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Exports selected activated licences into a .lcxp transfer package, with no key passed.
        /// Whether the export succeeds or fails, the whole store is reloaded afterwards and the
        /// first licence selected, since moved licences can change state on the service.
        /// </summary>
        private void prepareLicensesForMovingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewLicenses.Items.Count < 1)
                return;

            List<String> serialList = new List<String>();
            foreach (ListViewItem listItem in listViewLicenses.SelectedItems)
            {
                LicenseManagerClient.LicenseInfo info = m_client.FindLicenceInfo(listItem.Text);
                if (info != null && info.activated)
                {
                    serialList.Add(info.sn);
                }
            }

            if (serialList.Count > 0)
            {
                String hwVal = null;

                // The filter comes from resources; the default name uses the product and version
                // combo texts, as in the other exports.
                String filter = m_ResMgr.GetString("IDS_FILTER_LCXP");      // .lcxp file for transferring activated licenses
                String caption = m_ResMgr.GetString("IDS_CAPTION_EXPORT");
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Title = caption;
                saveFileDialog.Filter = filter;
                saveFileDialog.InitialDirectory = "";
                saveFileDialog.DefaultExt = "lcxp";
                saveFileDialog.FileName = cbxProducts.Text + "_" + cbxVersions.Text + ".lcxp";
                saveFileDialog.OverwritePrompt = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (!m_client.ExportLicensesForMoving(serialList, saveFileDialog.FileName, m_LicenseType == LicenseType.OEM, hwVal))
                    {
                        String strCap = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strErrMsg = m_ResMgr.GetString("IDS_ERR_EXPORT");
                        MessageBox.Show(this, strErrMsg, strCap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = m_ResMgr.GetString("IDS_STS_EXPORT_OK");
                        String strCap = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strMsgMsg = string.Format(m_ResMgr.GetString("IDS_INFO_EXPORT"), saveFileDialog.FileName);
                        MessageBox.Show(this, strMsgMsg, strCap, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    ReadLicenseDataFromStore();
                    RefreshLicenseData(null);
                    UpdateLicenseTypeList();
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strErrMsg = m_ResMgr.GetString("IDS_WRN_MOVE_NOFILES");
                MessageBox.Show(this, strErrMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CheckLog();
        }

        /// <summary>
        /// Imports licences from a transfer package. When the service answers
        /// RequestReactivationPackage, the user is told and asked where to save a reactivation
        /// package, which must not be the file just read. Other errors map to specific messages,
        /// and serials that did import are refreshed in every case.
        /// </summary>
        private void loadTransferPackage(ZenriLio.PackageContents packageContents, String packageFileName)
        {
            ZenriLio.ErrorCode res;
            var serials = m_client.ImportLicensesFromMoving(packageContents, out res);

            if (res == ZenriLio.ErrorCode.RequestReactivationPackage)
            {
                // Inform the user that a reactivation package has to be created
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                String strInfoMsg = m_ResMgr.GetString("IDS_INFO_MANUAL_MOVE");
                MessageBox.Show(this, strInfoMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Save file dialog:
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                saveFileDialog.Title = m_ResMgr.GetString("IDS_CAPTION_IMPORT");
                saveFileDialog.Filter = m_ResMgr.GetString("IDS_FILTER_LCXP");      // .lcxp file for transferring activated licenses
                saveFileDialog.InitialDirectory = "";
                saveFileDialog.DefaultExt = "lcxp";
                saveFileDialog.FileName = cbxProducts.Text + "_" + cbxVersions.Text + ".lcxp";
                saveFileDialog.OverwritePrompt = true;

                // The path check compares the strings exactly, so only the very same path text is
                // refused; the result code of CreateReactivationPackage is not examined.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // sanity check: packageFileName != saveFileDialog.FileName
                    if (packageFileName == saveFileDialog.FileName)
                    {
                        String strCaption = m_ResMgr.GetString("IDS_WND_CAPTION");
                        String strErrMsg = m_ResMgr.GetString("IDS_TARGET_FILE_EXISTS");
                        MessageBox.Show(this, strErrMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ZenriLio.ErrorCode res2;
                        m_client.CreateReactivationPackage(packageContents, saveFileDialog.FileName, out res2);
                    }
                }
            }
            else if (res != ZenriLio.ErrorCode.NoError)
            {
                String pcErrorMessage;
                String caption = m_ResMgr.GetString("IDS_WND_CAPTION");
                // Package type and corruption errors get their own message; every other code uses
                // the generic import error.
                switch (res)
                {
                    case ZenriLio.ErrorCode.ErrorPackageType:
                        pcErrorMessage = m_ResMgr.GetString("IDS_ERR_PACKAGE_INVALID_TYPE");
                        break;

                    case ZenriLio.ErrorCode.ErrorCorruptLicensePackage:
                        pcErrorMessage = m_ResMgr.GetString("IDS_ERR_PACKAGE_CORRUPT");
                        break;

                    default:
                        pcErrorMessage = m_ResMgr.GetString("IDS_ERR_IMPORT");
                        break;
                }
                MessageBox.Show(this, pcErrorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Imported serials are refreshed even after an error, so partial imports still appear.
            if (serials.Count > 0)
                RefreshLicenseData(serials);

            toolStripStatusLabel1.Text = string.Format(m_ResMgr.GetString("IDS_STS_NUM_OF_LICENSES_IMPORTED"), serials.Count);
        }


        /// <summary>
        /// Right click on the usage list. A new empty context menu is set first, so clicking
        /// outside an eligible row shows nothing. Unlock is offered only for the row under the
        /// cursor when its period is current (start &lt; now &lt; end), exactly one licence is
        /// selected, that licence has the ppm flag, the period quota is used up, and the period is
        /// not Discarded.
        /// </summary>
        private void listViewUsage_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                listViewUsage.ContextMenu = new ContextMenu();

                foreach (ListViewItem item in listViewUsage.Items)
                {
                    if (item.Bounds.Contains(new Point(e.X, e.Y)))
                    {
                        var pi = (ZenriLio.Service.Repository.DataObjects.Period)item.Tag;
                        var now = DateTime.Now;
                        if (pi.PeriodStart < now && now < pi.PeriodEnd)
                        {
                            if (listViewLicenses.SelectedItems.Count == 1)
                            {
                                var lvLic = listViewLicenses.SelectedItems[0];
                                var lic = m_client.FindLicenceInfo(lvLic.Text);
                                if (lic.ppm && pi.UsedPeriodPageCount >= pi.PeriodPageCount && pi.State != ZenriLio.Service.Repository.DataObjects.PeriodState.Discarded)
                                {
                                    MenuItem menuItemSelectDialog = new MenuItem("Unlock");
                                    menuItemSelectDialog.Click += new EventHandler(MenuItemRelease_Click);
                                    listViewUsage.ContextMenu = new ContextMenu(new MenuItem[] { menuItemSelectDialog });
                                }
                            }
                        }
                        // Only the first row whose bounds contain the click point is checked.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the selected usage row, which may differ from the row that was right-clicked.
        /// The period's LicenseId is sent to UnlockLicense and then used to reload the usage list.
        /// </summary>
        void MenuItemRelease_Click(object sender, EventArgs e)
        {
            if (listViewUsage.SelectedItems.Count == 1)
            {
                var pi =(ZenriLio.Service.Repository.DataObjects.Period) listViewUsage.SelectedItems[0].Tag;
                var licID = pi.LicenseId;

                m_client.UnlockLicense(licID);
                UpdateUsageList(licID);
            }
        }

        /// <summary>
        /// The chosen folder must pass the write probe; the service then writes the report files
        /// there and the folder is opened in the shell.
        /// </summary>
        private void viewReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = m_ResMgr.GetString("IDS_WND_REPORTDLG_CAPTION");
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                String reportDir = dlg.SelectedPath;
                if (IsDirectoryWritable(reportDir))
                {
                    m_client.GetReportFiles(reportDir);
                    Process.Start(reportDir);
                }
                else
                {
                    String strCaption = m_ResMgr.GetString("IDS_WND_CAPTION");
                    String strErrMsg = string.Format(m_ResMgr.GetString("IDS_ERR_OPEN_REPORTS"), reportDir);
                    MessageBox.Show(this, strErrMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Decides enablement for a menu item or panel. The starting value is whether any licence
        /// is selected, so the loop-based cases stay false with no selection because their loops
        /// never run. Example: two selected licences with one activated turn Activate off; two
        /// unactivated ones leave it on.
        /// </summary>
        private bool IsEnable(ControlItemTypes menuItem)
        {
            bool isEnable = listViewLicenses.SelectedItems.Count > 0;

            switch (menuItem)
            {
                // Load and Download need no selection and return true.
                case ControlItemTypes.LoadLicense:
                case ControlItemTypes.DownloadLicense:
                    {
                        isEnable = true;
                        break;
                    }
                // Activate is allowed only while none of the selected licences is activated.
                case ControlItemTypes.ActivateLicense:
                    {
                        // Activate if the selected items do not contain any activated items
                        foreach (ListViewItem item in listViewLicenses.SelectedItems)
                        {
                            var selLicense = (LicenseManagerClient.LicenseInfo)item.Tag;
                            if (selLicense.activated)
                            {
                                isEnable = false;
                                break;
                            }
                        }
                        break;
                    }
                // Same rule as Activate: a manual-activation export needs every selected licence
                // unactivated.
                case ControlItemTypes.PrepareLicensesForManualActivation:
                    {
                        // Disable "Manual activation" menu, if at least one license is already activated
                        foreach (ListViewItem item in listViewLicenses.SelectedItems)
                        {
                            var selLicense = (LicenseManagerClient.LicenseInfo)item.Tag;
                            if (selLicense.activated)
                            {
                                isEnable = false;
                                break;
                            }
                        }
                        break;
                    }

                // OEM export needs every selected licence activated and OEM (nonoem false).
                case ControlItemTypes.PrepareLicensesForOEMDistribution:
                    {
                        // Disable activation, if not activated or not OEM type
                        foreach (ListViewItem item in listViewLicenses.SelectedItems)
                        {
                            var selLicense = (LicenseManagerClient.LicenseInfo)item.Tag;
                            if (!selLicense.activated || selLicense.nonoem)
                            {
                                isEnable = false;
                                break;
                            }
                        }
                        break;
                    }

                // Moving is refused if any selected licence is OEM or of type "Evaluation".
                case ControlItemTypes.PrepareLicensesForMoving:
                    {
                        // Disable it if there is any OEM or evaluation license
                        foreach (ListViewItem item in listViewLicenses.SelectedItems)
                        {
                            var selLicense = (LicenseManagerClient.LicenseInfo)item.Tag;
                            if (!selLicense.nonoem || selLicense.type == "Evaluation")
                            {
                                isEnable = false;
                                break;
                            }
                        }
                        break;
                    }


                // Starts false: the usage panel needs exactly one selected licence with the pp or
                // ppm flag whose product is not in ExcludedProductsFromPageCounting.
                case ControlItemTypes.LicensesUsagePanel:
                    isEnable = false;
                    if (listViewLicenses.SelectedItems.Count == 1)
                    {
                        var lviTag = (LicenseManagerClient.LicenseInfo)listViewLicenses.SelectedItems[0].Tag;
                        if (lviTag.pp || lviTag.ppm)
                        {
                            if (!ZenriLio.Constants.ExcludedProductsFromPageCounting.Contains(lviTag.product))
                            {
                                isEnable = true;
                            }
                        }
                    }
                    break;

                // RemoveLicense keeps the starting value, so it needs only a non-empty selection.
                case ControlItemTypes.RemoveLicense:
                    break;
                default:
                    // Any other value is enabled even without a selection.
                    isEnable = true;
                    break;
            }
            return isEnable;
        }

        private void listViewUsage_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 reloads the usage periods of the selected licence from the service.
            if (e.KeyCode == Keys.F5)
            {
                UpdateUsageList(null);
            }
        }

        private void synchronizeWithServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the full startup again: a new client, a new connection, a reloaded store, and
            // the first product selected, so the previous selection is lost.
            InitializeConnection();
        }
    }
}
