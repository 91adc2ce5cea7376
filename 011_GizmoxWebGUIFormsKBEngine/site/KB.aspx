<%@ Page Language="C#" %>
<%@ Register Assembly="Gizmox.WebGUI.Forms.KB.Engine" Namespace="Gizmox.WebGUI.Forms.KB.Engine.UI" TagPrefix="kb" %>
<script runat="server">
    // Adds the comment typed under an article to its comments.
    void OnAddComment(object sender, EventArgs e)
    {
        Control objForm = ((Control)sender).NamingContainer;
        TextBox objTitle = (TextBox)objForm.FindControl("KBCommentTitle");
        Gizmox.WebGUI.Forms.KB.Engine.Data.Article objArticle = KBStorage.Storage.GetArticle(Request["article"]);
        if (objArticle != null && objTitle.Text.Length > 0)
        {
            objArticle.AddComment(objTitle.Text, ((TextBox)objForm.FindControl("KBCommentBody")).Text, KBStorage.Author);
        }
        Response.Redirect(Request.RawUrl);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Knowledge base</title>
    <style type="text/css">
        body { font-family: Arial, sans-serif; font-size: 13px; margin: 0; }
        .KBTop { background: #2d5a88; color: #fff; padding: 8px 12px; }
        .KBTop a { color: #fff; }
        .KBSide { float: left; width: 210px; padding: 10px; }
        .KBMain { margin-left: 240px; padding: 10px; }
        .SidebarMainCategory, .SidebarMainCategorySelected { font-weight: bold; cursor: pointer; margin-top: 6px; }
        .SidebarSubCategory { padding-left: 10px; }
        .VWGEditable, .VWGPlaceholder { border: 1px dashed #bbb; margin: 3px 0; min-height: 18px; }
        .VWGEditableHover, .VWGPlaceholderHover { background: #eef4ff; }
        .VWGEditableToolbar img, .VWGEditorToolbar img { border: 1px solid #888; }
        .VWGEditor { border: 1px solid #2d5a88; padding: 4px; margin: 3px 0; }
        .VWGPlaceholder { color: #888; font-style: italic; }
        .VWGError, .KBErrors span { color: #b00; display: block; }
        .VWGActions { margin: 6px 0; }
        .VWGCommentTitle { cursor: pointer; color: #2d5a88; }
        .KBTitle { font-size: 20px; font-weight: bold; }
        table.VWGFilterable, table.KBList { width: 100%; border-collapse: collapse; }
        table.KBList td, table.VWGFilterable td { border-bottom: 1px solid #ddd; padding: 3px; }
        .csharpcode .kwrd { color: #00f; } .csharpcode .rem { color: #008000; } .csharpcode .str { color: #a31515; }
        .csharpcode .preproc { color: #c63; } .csharpcode .html { color: #800000; } .csharpcode .attr { color: #f00; } .csharpcode .lnum { color: #888; }
    </style>
</head>
<body>
<form id="KBForm" runat="server">
    <kb:StorageManagerControl ID="KBStorage" runat="server" StoragePath="storage" />
    <div class="KBTop">
        <a href="KB.aspx">Knowledge base</a> &nbsp;
        <input type="text" id="KBQuery" onkeydown="if(event.keyCode==13){document.getElementById('KBSearch').click();return false;}" />
        <input type="button" id="KBSearch" value="Search" onclick="location.href='KB.aspx?query='+encodeURIComponent(document.getElementById('KBQuery').value)" />
        &nbsp; <a href="KB.aspx?query=:drafts">Drafts</a> | <a href="KB.aspx?query=:submitted">Submitted</a>
    </div>
    <div class="KBSide">
        <kb:SidebarView ID="KBSidebar" runat="server" StorageManagerID="KBStorage" />
        <kb:ArticleSubmitLink ID="KBSubmitLink" runat="server" StorageManagerID="KBStorage" />
    </div>
    <div class="KBMain">
        <% if (string.IsNullOrEmpty(Request.Url.Query)) { %>
        <kb:ArticleQueryView ID="KBLatest" runat="server" StorageManagerID="KBStorage" MaxItems="20">
            <HeaderTemplate><h2>Articles</h2>
                <div>Categories: <% foreach (Gizmox.WebGUI.Forms.KB.Engine.Data.ArticleCategory objCategory in KBStorage.Storage.Categories) { %>
                    <a href="KB.aspx?category=<%= objCategory.FullCode %>"><%= objCategory.Label %></a> <% } %></div>
            </HeaderTemplate>
            <ListHeaderTemplate><table class="KBList"></ListHeaderTemplate>
            <ListItemTemplate><tr><td><a href='<%# Container.ItemLink %>'><%# Server.HtmlEncode(Container.Article.Title) %></a></td><td><%# Container.Article.Status %></td><td><a href='<%# Container.AuthorLink %>'><%# Container.AuthorName %></a></td></tr></ListItemTemplate>
            <ListFooterTemplate></table></ListFooterTemplate>
        </kb:ArticleQueryView>
        <% } %>
        <kb:StorageView ID="KBView" runat="server" StorageManagerID="KBStorage">
            <kb:ArticleView ID="KBArticle" runat="server" ArticleListTableClass="KBList">
                <ArticleHeaderTemplate>
                    <kb:ArticleTitleEditor ID="KBArticleTitle" runat="server" CssClass="KBTitle" />
                    <kb:ArticleDescriptionEditor ID="KBArticleDescription" runat="server" />
                    <kb:ArticleTypeEditor ID="KBArticleTypes" runat="server" Message="Types: " />
                    <div>Status: <%# Container.Article.Status %> &middot; Revision <%# Container.Revision %></div>
                </ArticleHeaderTemplate>
                <LicenseHeaderTemplate><h3>License</h3></LicenseHeaderTemplate>
                <LicenseTemplate><kb:ArticleLicenseEditor ID="KBArticleLicense" runat="server" Message="License: " /></LicenseTemplate>
                <ArticleAuthorTemplate><h3>About the author</h3><a href='<%# Container.ItemLink %>'><%# Container.Author.DisplayName %></a></ArticleAuthorTemplate>
                <ArticleCommentsHeaderTemplate><h3>Comments</h3></ArticleCommentsHeaderTemplate>
                <ArticleCommentsFooterTemplate>
                    <div>Title: <asp:TextBox ID="KBCommentTitle" runat="server" /> Comment: <asp:TextBox ID="KBCommentBody" runat="server" TextMode="MultiLine" Rows="2" />
                    <asp:Button ID="KBCommentAdd" runat="server" Text="Add comment" OnClick="OnAddComment" /></div>
                </ArticleCommentsFooterTemplate>
                <ArticleRelatedHeaderTemplate><h3>Related articles</h3></ArticleRelatedHeaderTemplate>
                <ArticleRelatedListItemTemplate><tr><td><a href='<%# Container.ItemLink %>'><%# Server.HtmlEncode(Container.Article.Title) %></a></td></tr></ArticleRelatedListItemTemplate>
            </kb:ArticleView>
            <kb:SearchView ID="KBSearchView" runat="server" ArticleListTableClass="KBList">
                <SearchListHeaderTemplate><tr><th align="left">Search results</th><th align="left">Status</th></tr></SearchListHeaderTemplate>
                <SearchListItemTemplate><tr><td><a href='<%# Container.ItemLink %>'><%# Server.HtmlEncode(Container.Article.Title) %></a></td><td><%# Container.Article.Status %></td></tr></SearchListItemTemplate>
            </kb:SearchView>
            <kb:CategoryView ID="KBCategory" runat="server" ArticleListTableClass="KBList">
                <CurrentCategoryHeaderTemplate><h2><%# Container.BreadCrumbs %></h2></CurrentCategoryHeaderTemplate>
                <CategoryHeaderTemplate><h3><%# Container.Category.Label %></h3></CategoryHeaderTemplate>
                <CategoryListItemTemplate><tr class='<%# Container.AlternateClass %>'><td><a href='<%# Container.ItemLink %>'><%# Server.HtmlEncode(Container.Article.Title) %></a></td><td><a href='<%# Container.AuthorLink %>'><%# Container.AuthorName %></a></td></tr></CategoryListItemTemplate>
            </kb:CategoryView>
            <kb:AuthorView ID="KBAuthor" runat="server" ArticleListTableClass="KBList">
                <AuthorHeaderTemplate><h2><%# Container.Author.DisplayName %></h2></AuthorHeaderTemplate>
                <AuthorArticleListTitleTemplate><h3>Written articles</h3></AuthorArticleListTitleTemplate>
                <AuthorArticleListItemTemplate><tr><td><a href='<%# Container.ItemLink %>'><%# Server.HtmlEncode(Container.Article.Title) %></a></td><td><%# Container.Article.Status %></td></tr></AuthorArticleListItemTemplate>
            </kb:AuthorView>
            <kb:ArticleSubmitView ID="KBSubmit" runat="server">
                <h2>Submit an article</h2>
                <div class="KBErrors"><asp:PlaceHolder ID="KBErrorMessages" runat="server" /></div>
                <div>Code (a..z, 0..9, _): <asp:TextBox ID="KBArticleCode" runat="server" /></div>
                <div>Title: <asp:TextBox ID="KBArticleTitle" runat="server" Width="400px" /></div>
                <asp:Button ID="KBArticleCreate" runat="server" Text="Create" />
            </kb:ArticleSubmitView>
        </kb:StorageView>
    </div>
</form>
</body>
</html>
