/*
 * Lets a logged-in client write a mail to the configured admin address, view one received or sent
 * mail, and reply to a received one. Page_Load reads query-string values into hidden fields and
 * chooses between compose mode and a detail view. The detail view calls GetClientMailDetails,
 * which fills the form and stores the mail's id, date and subcategory in hidden fields. Those
 * hidden fields carry state across postbacks: btnReply_Click quotes the loaded text,
 * btnReset_Click restores it, and btnSend_Click reads them to build the MyMailbox record it
 * inserts. Every redirect passes the Count value along.
 */
using System;
using FT;
using FT.GenericBL;
using FT.TradingBL;

public partial class UserInfo_frmComposeMail : FT.BasePage
{
    /// <summary>
    /// Not kept across postbacks. Page_Load sets it again on each request from ViewDetails, and
    /// this runs before click handlers such as btnBack_Click read it.
    /// </summary>
    private string strFlag = string.Empty;
    /// <summary>
    /// Reset on every load to the localized "Compose Mail" title. Page_Load replaces it with "Sent
    /// Mails" when ViewDetails is present, and GetClientMailDetails does the same for a non-"I"
    /// flag.
    /// </summary>
    public string strPageTitle = string.Empty;
    #region "Method : Page_Load"
    /// <summary>
    /// To perform while page is loading.
    /// </summary>
    /// <param name="sender">Sender who triggers the event.</param>
    /// <param name="e">Arguments passed based on the event.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            strPageTitle = "Compose Mail";
            strPageTitle = ResourceManager.GetCultureSpecificNames("Compose Mail");
            if (IsPostBack == false)
            {
                // First-request setup only. The recipient is fixed to the configured admin address
                // and locked, so the client cannot choose another one.
                txtContent.Text = string.Empty;
                txtMailTo.Value = AdminConfigManager.CLIENT_MAIL_TO;
                txtMailTo.Disabled = true;
                ddlSubject.Style.Add("display", "block");
                btnReply.Visible = false;
                ddlSubject.Focus();
            }
            #region " - Controls Visiblility Handle - "
            // This block runs after the first-request block, so the subject list shown just above
            // is hidden again here. It only reappears when no Sub value is supplied.
            divFrom.Style.Add("display", "none");
            divTo.Style.Add("display", "none");
            ddlSubject.Style.Add("display", "none");
            txtSubtxt.Style.Add("display", "none");
            #endregion
            #region " - Retrieving the Query String Value- "
            // Count is HTML-encoded before it is shown. Every navigation handler copies it back
            // into its redirect URL.
            if (Request.QueryString["Count"] != "" && Request.QueryString["Count"] != null)
            {
                lblCount.Visible = true;
                lblCount.Text = Server.HtmlEncode(Request.QueryString["Count"]);
            }
            if (Request.QueryString["FormId"] != "" && Request.QueryString["FormId"] != null)
            {
                hidForm.Value = Request.QueryString["FormId"];
            }
            if (Request.QueryString["Sub"] != "" && Request.QueryString["Sub"] != null)
            {
                hidSub.Value = Request.QueryString["Sub"];
            }
            else { ddlSubject.Style.Add("display", "block"); }
            // When ViewDetails is present, page mode comes from it: "I" opens the received-mail
            // view and any other value opens the sent-mail view. It is also kept in hidFlag.
            if (Request.QueryString["ViewDetails"] != "" && Request.QueryString["ViewDetails"] != null)
            {
                hidFlag.Value = Request.QueryString["ViewDetails"];
                strFlag = Request.QueryString["ViewDetails"];
                strPageTitle = ResourceManager.GetCultureSpecificNames("Sent Mails");
            }
            #endregion
            #region " - To Get the Client Mail Details - "
            // Details are loaded only when both ID and ViewDetails are supplied. A non-numeric ID
            // makes Convert.ToInt32 throw, and the catch below logs the error.
            if ((Request.QueryString["ID"] != "" && Request.QueryString["ID"] != null) && strFlag != "")
            {
                btnSend.Visible = false;
                btnReset.Visible = false;
                hidMailId.Value = Request.QueryString["ID"];
                divTo.Style.Add("display", "block");
                GetClientMailDetails(Convert.ToInt32(hidMailId.Value), strFlag);
            }
            else
            {
                // Compose mode: the To row is shown and From stays hidden.
                divFrom.Style.Add("display", "none");
                divTo.Style.Add("display", "block");
                ddlSubject.Visible = true;
            }
            #endregion
            // FormId=Compose, as sent by lnkCompose_Click, makes the content box editable.
            if (hidForm.Value == "Compose")
            { txtContent.ReadOnly = false; }
            if (IsPostBack == false)
            { BindSubjectCategory(); }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("frmComposeMail.aspx", "Page_Load", ex.ToString().Trim());
        }
    }
    #endregion
    #region "LinkButton Events - To Navigate between the Mail Pages"
    /// <summary>
    /// Passing false to Redirect ends the request without throwing ThreadAbortException. Each
    /// redirect here carries Count.
    /// </summary>
    protected void lnkInbox_Click(object sender, EventArgs e)
    {
        Response.Redirect("frmMyMailBox.aspx" + "?" + "Count=" + lblCount.Text, false);
    }
    protected void lnkCompose_Click(object sender, EventArgs e)
    {
        // ID and Sub are sent empty, so Page_Load takes the compose branch and shows the subject
        // list.
        Response.Redirect("frmComposeMail.aspx" + "?" + "ID=" + "" + "&" + "FormId=Compose" + "&" + "Sub=" + "" + "&" + "Count=" + lblCount.Text, false);
    }
    protected void lnkSentMails_Click(object sender, EventArgs e)
    {
        Response.Redirect("FrmViewClientSentItems.aspx" + "?" + "Count=" + lblCount.Text, false);
    }
    #endregion
    #region "Method : GetClientMailDetails"
    /// <summary>
    /// To Get The Mail Details For Client
    /// </summary>
    /// <param name="nId">Reference number of the mail</param>
    private void GetClientMailDetails(int nId, string sFlag)
    {
        try
        {
            hidFlag.Value = sFlag;
            // hidSub is set from the content box before this method loads the mail text.
            // btnSend_Click uses hidSub instead of the box whenever hidSub is non-empty.
            hidSub.Value = txtContent.Text;
            MyMailbox mboxObj = new MyMailbox(SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
            mboxObj.ClientId = SessionManager.GetLoggedinUser.UserId;
            GenericResponse objGenericRes = mboxObj.GetMailDetailsForClient(nId, sFlag, null, null);
            if (objGenericRes.ResponseStatus)
            {
                // "I" marks a received mail: From shows the admin name and Reply becomes visible,
                // with hidForm set to "Reply". Any other flag shows the mail as sent, read-only,
                // with hidForm set to "Sent".
                if (sFlag == "I")
                {
                    divTo.Style.Add("display", "none");
                    btnReply.Visible = true;
                    divFrom.Style.Add("display", "block");
                    txtMailFrom.Value = mboxObj.AdminName;
                    txtMailFrom.Disabled = true;
                    hidForm.Value = "Reply";
                }
                else
                {
                    strPageTitle = "Sent Mails";
                    txtMailTo.Value = mboxObj.AdminName;
                    divTo.Style.Add("display", "block");
                    txtMailTo.Disabled = true;
                    txtContent.ReadOnly = true;
                    hidForm.Value = "Sent";
                }
                // In both cases the subject dropdown is replaced by a locked text box holding the
                // subcategory name.
                ddlSubject.Visible = false;
                txtSubtxt.Style.Add("display", "block");
                txtSubtxt.Disabled = true;
                txtSubtxt.Value = mboxObj.SubCategoryName;
                txtContent.Text = mboxObj.Content;
                // These hidden fields keep the loaded mail's id, date and subcategory id for later
                // postbacks. btnReply_Click uses the date, and btnSend_Click uses the id and
                // subcategory.
                hidMailId.Value = Convert.ToString(mboxObj.MsgID);
                hidDate.Value = Convert.ToString(mboxObj.SentDate);
                hidSubId.Value = Convert.ToString(mboxObj.SubCategory);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("frmComposeMail.aspx", "GetInboxDetails", ex.ToString().Trim());
        }

    }
    #endregion
    #region "Method: BindSubjectCategory()"
    /// <summary>
    /// Binds only the first returned table, and only when it has rows. Otherwise the list keeps
    /// whatever items it already had.
    /// </summary>
    private void BindSubjectCategory()
    {
        MyMailbox mboxObj = new MyMailbox(SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
        GenericResponse objGenericRes = mboxObj.GetSubjectCategory();
        if (objGenericRes.ResponseStatus)
        {
            if (objGenericRes.ResponseDataset.Tables[0].Rows.Count > 0)
            {
                ddlSubject.DataSource = objGenericRes.ResponseDataset.Tables[0];
                ddlSubject.DataTextField = "sSubCategoryName";
                ddlSubject.DataValueField = "nSubCategoryId";
                ddlSubject.DataBind();
            }
        }
    }
    #endregion
    #region "Button Events"
    #region "Event to Send Mail"
    protected void btnSend_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                MyMailbox mboxObj = new MyMailbox(SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
                mboxObj.ClientId = SessionManager.GetLoggedinUser.UserId;
                mboxObj.GroupId = SessionManager.GetLoggedinUser.GroupId;
                mboxObj.ClientName = SessionManager.GetLoggedinUser.UserName;
                mboxObj.AdminName = AdminConfigManager.CLIENT_MAIL_TO;
                // A reply reuses the subcategory of the mail being answered, which was stored by
                // GetClientMailDetails. A new mail takes the dropdown choice.
                if (hidForm.Value == "Reply")
                { mboxObj.SubCategory = hidSubId.Value; }
                else
                { mboxObj.SubCategory = ddlSubject.SelectedValue; }
                if (hidSub.Value != "")
                { mboxObj.Content = hidSub.Value; }
                else { mboxObj.Content = txtContent.Text; }
                // MsgID is set only when a mail was loaded, so a new composition leaves it unset.
                if (hidMailId.Value != "")
                { mboxObj.MsgID = Convert.ToInt32(hidMailId.Value); }
                mboxObj.InsertClientMails();
                Response.Redirect("FrmViewClientSentItems.aspx" + "?" + "Count=" + lblCount.Text, false);

            }
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("frmComposeMail.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);

        }
    }
    #endregion
    #region "Event to Reset Control Values"
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Restores the text saved by btnReply_Click in hidContent, which is the quoted original
        // plus separator. Edits made after that are discarded.
        txtContent.Text = hidContent.Value;
        txtContent.Enabled = true;
        btnReply.Visible = false;
        btnSend.Visible = true;
        btnReset.Visible = true;
    }
    #endregion
    #region "Event to For Back"
    protected void btnBack_Click(object sender, EventArgs e)
    {
        if (strFlag == "I")
        {
            Response.Redirect("frmMyMailBox.aspx" + "?" + "Count=" + lblCount.Text, false);
        }
        else if (strFlag == "S")
        {
            Response.Redirect("FrmViewClientSentItems.aspx" + "?" + "Count=" + lblCount.Text, false);
        }
        else
        {
            Response.Redirect("frmMyMailBox.aspx" + "?" + "Count=" + lblCount.Text, false);
        }
    }
    #endregion
    #region "Event to Reply"
    protected void btnReply_Click(object sender, EventArgs e)
    {
        txtContent.ReadOnly = false;
        txtSubtxt.Style.Add("display", "block");
        divFrom.Style.Add("display", "none");
        divTo.Style.Add("display", "block");
        txtMailTo.Value = AdminConfigManager.CLIENT_MAIL_TO;
        txtMailTo.Disabled = true;
        txtContent.Enabled = true;
        // Quoted text is built like this: four blank lines to type in, a dashed separator, a From
        // line with the admin address, a Sent Date line from hidDate, a blank line, then the
        // original content.
        string sContent = "\r\n\r\n\r\n\r\n" + "-------------------------------------------------------" +
                          "\r\n" + "From:" + txtMailTo.Value + "\r\n" + "Sent Date:" + hidDate.Value + "\r\n\r\n" + txtContent.Text;

        txtContent.Text = sContent;
        // Saved so btnReset_Click can return to this starting point.
        hidContent.Value = txtContent.Text;
        btnReply.Visible = false;
        btnSend.Visible = true;
        btnReset.Visible = true;
        txtContent.Focus();
    }
    #endregion
    #endregion
    #region "Event - SelectedIndexChanged()"
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    #endregion
}
