<%@ Page Language="C#" AutoEventWireup="true" CodeFile="frmComposeMail.aspx.cs" Inherits="UserInfo_frmComposeMail" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
        <asp:LinkButton ID="lnkInbox" runat="server" Text="Inbox" CausesValidation="false" OnClick="lnkInbox_Click" />
        <asp:LinkButton ID="lnkCompose" runat="server" Text="Compose" CausesValidation="false" OnClick="lnkCompose_Click" />
        <asp:LinkButton ID="lnkSentMails" runat="server" Text="Sent Mails" CausesValidation="false" OnClick="lnkSentMails_Click" />
        <asp:Label ID="lblCount" runat="server" Visible="false" />
        <h1><%= strPageTitle %></h1>
        <div id="divFrom" runat="server">From <input id="txtMailFrom" type="text" runat="server" /></div>
        <div id="divTo" runat="server">To <input id="txtMailTo" type="text" runat="server" /></div>
        Subject <asp:DropDownList ID="ddlSubject" runat="server" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged" />
        <input id="txtSubtxt" type="text" runat="server" />
        <div>
            <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="10" Columns="60" />
            <asp:RequiredFieldValidator ID="rfvContent" runat="server" ControlToValidate="txtContent" ErrorMessage="Enter the text." />
        </div>
        <input id="hidForm" type="hidden" runat="server" />
        <input id="hidSub" type="hidden" runat="server" />
        <input id="hidFlag" type="hidden" runat="server" />
        <input id="hidMailId" type="hidden" runat="server" />
        <input id="hidDate" type="hidden" runat="server" />
        <input id="hidSubId" type="hidden" runat="server" />
        <input id="hidContent" type="hidden" runat="server" />
        <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
        <asp:Button ID="btnReply" runat="server" Text="Reply" OnClick="btnReply_Click" />
    </form>
</body>
</html>
