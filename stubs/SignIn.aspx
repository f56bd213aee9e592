<%-- Sign-in stand-in: the larger program's sign-in is not rebuilt here. This page puts the user
     named in its query string (UserId, GroupId, UserName) into the session and opens the compose page. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        FT.LoggedinUser objUser = new FT.LoggedinUser();
        objUser.UserId = Request.QueryString["UserId"];
        objUser.GroupId = Request.QueryString["GroupId"];
        objUser.UserName = Request.QueryString["UserName"];
        objUser.UserInfo.WEBADMINConString = ConfigurationManager.ConnectionStrings["WEBADMINConString"].ConnectionString;
        FT.SessionManager.GetLoggedinUser = objUser;
        Response.Redirect("~/src/frmComposeMail.aspx", false);
    }
</script>
