<%@ Page Language="C#" AutoEventWireup="true" CodeFile="board.aspx.cs" Inherits="UTL_Board" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxEditors" TagPrefix="dx" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web.ASPxPanel" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        字體大小
        <dx:ASPxComboBox ID="cbTextSize" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbTextSize_SelectedIndexChanged">
            <asp:ListItem Value="1">大</asp:ListItem>
            <asp:ListItem Value="2">中</asp:ListItem>
            <asp:ListItem Value="3">小</asp:ListItem>
        </dx:ASPxComboBox>
        <br />
        <dx:ASPxMemo ID="ASPxMemo1" runat="server" ReadOnly="true" Rows="15" Width="100%" />
        <br />
        附加檔:
        <dx:ASPxPanel ID="expandFILES" runat="server" />
        <dx:ASPxLabel ID="expandMesg" runat="server" Text="無附加檔" Visible="false" />
        <br />
        <asp:Button ID="Button1" runat="server" Text="確定" OnClick="Button1_Click" />
        <asp:SqlDataSource ID="SqlDataSource1" runat="server"
            ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
            ProviderName="<%$ ConnectionStrings:ConnectionString.ProviderName %>">
            <SelectParameters>
                <asp:Parameter Name="UID" />
            </SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
