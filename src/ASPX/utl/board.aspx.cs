/*
 * Shows one posted document chosen by the query string, where "Sel" is the document UID and "Sel2"
 * is the station. On every request, Page_Load picks the HQ or POS table and an attachment base
 * path from app settings. It reads DESCRIPTIONHTML and FILES through SqlDataSource1 and puts the
 * description into ASPxMemo1. It then parses FILES as JSON and adds one hyperlink per non-empty
 * tbFILES1 to tbFILES5 entry into the "expandFILES" panel, showing the "expandMesg" label when
 * there are none. The size combo changes the memo font, and Button1 closes the window.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxPanel;

public partial class UTL_Board : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private int CONST_SUCCEED = 0;
    private int CONST_FAILURE = 1;
    private string CONST_L1 = "1";
    private string CONST_L2 = "2";
    private string CONST_L3 = "3";
    /// <summary>
    /// Page_Load compares the "Sel2" value against this exact, case-sensitive string; any other
    /// value, including CONST_STORE_ST, selects the POS table.
    /// </summary>
    private string CONST_STORE_HQ = "HQ";
    private string CONST_STORE_ST = "ST";
    public T FindControl<T>(string id) where T : System.Web.UI.Control
    {
        // Starts the recursive search from the page itself, so any control on the whole page can
        // be found.
        return FindControl<T>(Page, id);
    }
    public static T FindControl<T>(System.Web.UI.Control startingControl, string id) where T : System.Web.UI.Control
    {
        // Depth-first search. A child of type T is accepted only if its ID matches
        // case-insensitively. A child of type T with a different ID is not searched into. Any
        // other child is recursed into, and the first hit stops the loop. Returns null when
        // nothing matches, for example when the page holds no control of type T.
        T found = default(T);
        int controlCount = startingControl.Controls.Count;
        if (controlCount > 0)
        {
            for (int i = 0; i < controlCount; i++)
            {
                System.Web.UI.Control activeControl = startingControl.Controls[i];
                if (activeControl is T)
                {
                    found = startingControl.Controls[i] as T;
                    if (string.Compare(id, found.ID, true) == 0)
                    {
                        break;
                    }
                    found = default(T);
                }
                else
                {
                    found = FindControl<T>(activeControl, id);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
        }

        return found;
    }
    public void showAlert(string mesg)
    {
        // The message is placed inside a single-quoted alert call. The key "ALERT" means a second
        // call in the same request with the same type and key is not added again.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "ALERT", "alert('" + mesg + "');", true);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        mainlib.mainfunc mainfunc1 = new mainlib.mainfunc();
        // The title is set on every request, postbacks included.
        this.Page.Title = mainfunc1.SetPageTitleName();

        if (!this.Page.IsPostBack)
        {
            // Default font setup runs only on the first load; on postbacks the memo's size is left
            // for cbTextSize_SelectedIndexChanged to set.
            cbTextSize.SelectedIndex = 2;
            ASPxMemo1.Font.Size = FontUnit.Small;
        }

        string description = string.Empty;
        string FilesJSON = string.Empty;
        // Both query values must be non-empty, or the page loads with no content and no attachment
        // links.
        string doc_id = mainfunc1.ISDBNULLT(Request.QueryString["Sel"]);
        string station = mainfunc1.ISDBNULLT(Request.QueryString["Sel2"]);
        string selectSql = string.Empty;
        string files_path = string.Empty;
        //==>初始化實際貼文類別
        if (doc_id.Length > 0 && station.Length > 0)
        {
            // "HQ" reads dbo.HQ_postdoc with base path DOCPath21; every other station reads
            // dbo.POS_postdoc with DOCPath11.
            if(station.Equals(CONST_STORE_HQ))
            {   //總公司有貼文
                selectSql = "select DESCRIPTIONHTML,FILES from dbo.HQ_postdoc where UID=@UID";
                files_path = System.Web.Configuration.WebConfigurationManager.AppSettings["DOCPath21"];
            }
            else
            {   //只有分公司有貼文
                selectSql = "select DESCRIPTIONHTML,FILES from dbo.POS_postdoc where UID=@UID";
                files_path = System.Web.Configuration.WebConfigurationManager.AppSettings["DOCPath11"];
            }
            //==>查詢選擇貼文
            if (selectSql.Length > 0 && files_path.Length > 0)
            {
                SqlDataSource1.SelectCommand = selectSql; //查詢明細
                // Clearing first ensures the UID parameter is bound exactly once to @UID, even if
                // parameters were already present.
                SqlDataSource1.SelectParameters.Clear();
                SqlDataSource1.SelectParameters.Add("UID", doc_id);
                // The cast expects SqlDataSource1 to run in DataSet mode, where Select returns a
                // DataView.
                System.Data.DataView ds = (System.Data.DataView)SqlDataSource1.Select(System.Web.UI.DataSourceSelectArguments.Empty);
                //==>先填入上方的內容原文
                if (ds.Count > 0)
                {
                    System.Data.DataTable dt = ds.ToTable();
                    // If several rows share the UID, the last row's values overwrite earlier ones.
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        foreach (System.Data.DataColumn dc in dt.Columns)
                        {   //==>詳細說明
                            if (dc.ColumnName == "DESCRIPTIONHTML")
                            {
                                description = dr[dc].ToString();
                            }
                            else if (dc.ColumnName == "FILES")
                            {   //==>附加檔
                                FilesJSON = dr[dc].ToString();
                            }
                        }
                    }
                }
                //==>將內容放入
                ASPxMemo1.Text = description;
                //==>附加檔顯示
                {
                    string FILEID1 = string.Empty;
                    string FILEID2 = string.Empty;
                    string FILEID3 = string.Empty;
                    string FILEID4 = string.Empty;
                    string FILEID5 = string.Empty;
		            //==> Files
		            int i = 0;
		            string objectName = string.Empty;
		            string valueName = string.Empty;
                    if (FilesJSON.Length > 0)
                    {
                        try
                        {
                            // Example: {"tbFILES1":"a.pdf","tbFILES3":"b.doc"} gives FILEID1
                            // "a.pdf" and FILEID3 "b.doc", leaving the other three empty.
                            // Properties with other names are ignored.
                            var obj = JObject.Parse(FilesJSON);
                            string[] names = obj.Properties().Select(item => item.Name).ToArray();
                            string[] values = obj.Properties().Select(item => item.Value.ToString()).ToArray();
                            for (i = 0; i < obj.Count; i++)
                            {
                                objectName = names[i];
                                valueName = values[i].Replace("\"", "");	//→資料必須拿掉雙引號,才是要呈現的字串
					            if (objectName.Equals("tbFILES1"))
                                {
                                    FILEID1 = valueName;	//INPUT file name
                                }
                                if (objectName.Equals("tbFILES2"))
                                {
                                    FILEID2 = valueName;	//INPUT file name
                                }
                                if (objectName.Equals("tbFILES3"))
                                {
                                    FILEID3 = valueName;	//INPUT file name
                                }
                                if (objectName.Equals("tbFILES4"))
                                {
                                    FILEID4 = valueName;	//INPUT file name
                                }
                                if (objectName.Equals("tbFILES5"))
                                {
                                    FILEID5 = valueName;	//INPUT file name
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Any parse error discards every name, including any already read, so
                            // malformed JSON produces no links.
                            FILEID1 = string.Empty;
                            FILEID2 = string.Empty;
                            FILEID3 = string.Empty;
                            FILEID4 = string.Empty;
                            FILEID5 = string.Empty;
                        }
                    }
                    //==>附加檔顯示
                    ASPxPanel ps = FindControl<ASPxPanel>(Page, "expandFILES");
                    if (ps!=null)
                    {
                        // FILENO starts at 100 and grows only when a link is added, so IDs stay
                        // consecutive despite gaps. With only slots 1 and 3 filled, the links get
                        // IDs ASPxHyperLink100 and ASPxHyperLink101, and FILECNT ends at 2.
                        int FILENO = 100;
                        int FILECNT = 0;
                        for (int j = 0; j < 5; j++)	//最多五個附件
                        {
                            string FILEID = string.Empty;
                            string FILECAP = string.Empty;	//檔案顯示
                            string FILEPATH2 = string.Empty;
                            if (j == 0)
                            {
                                if (FILEID1.Length > 0)
                                {
                                    FILEID = "ASPxHyperLink" + FILENO;
                                    FILECAP = FILEID1;
                                    // The URL is a plain concatenation of the base path and the
                                    // stored name, with no separator added, so the app setting
                                    // must supply any trailing slash.
                                    FILEPATH2 = files_path + FILEID1;
                                    FILECNT = FILECNT + 1;			//顯示附加檔有幾個
                                }
                            }
                            else if (j == 1)
                            {
                                if (FILEID2.Length > 0)
                                {
                                    FILEID = "ASPxHyperLink" + FILENO;
                                    FILECAP = FILEID2;
                                    FILEPATH2 = files_path + FILEID2;
                                    FILECNT = FILECNT + 1;			//顯示附加檔有幾個
                                }
                            }
                            else if (j == 2)
                            {
                                if (FILEID3.Length > 0)
                                {
                                    FILEID = "ASPxHyperLink" + FILENO;
                                    FILECAP = FILEID3;
                                    FILEPATH2 = files_path + FILEID3;
                                    FILECNT = FILECNT + 1;			//顯示附加檔有幾個
                                }
                            }
                            else if (j == 3)
                            {
                                if (FILEID4.Length > 0)
                                {
                                    FILEID = "ASPxHyperLink" + FILENO;
                                    FILECAP = FILEID4;
                                    FILEPATH2 = files_path + FILEID4;
                                    FILECNT = FILECNT + 1;			//顯示附加檔有幾個
                                }
                            }
                            else if (j == 4)
                            {
                                if (FILEID5.Length > 0)
                                {
                                    FILEID = "ASPxHyperLink" + FILENO;
                                    FILECAP = FILEID5;
                                    FILEPATH2 = files_path + FILEID5;
                                    FILECNT = FILECNT + 1;			//顯示附加檔有幾個
                                }
                            }
                            //==> Show Files
                            if (FILEID.Length > 0)
                            {
                                //==> DevExpress
                                ASPxHyperLink hl = new DevExpress.Web.ASPxEditors.ASPxHyperLink();
                                // The link is styled as a button and opens the attachment in a new
                                // browser window or tab.
                                hl.CssPostfix = "button";
                                hl.CssClass = "button mail icon";
                                hl.ID = FILEID;
                                hl.Text = FILECAP;
                                hl.NavigateUrl = FILEPATH2;
                                hl.Target = "_blank";
                                // place the HyperLink into container
                                ps.Controls.Add(hl);
                                FILENO = FILENO + 1;
                            }
                        }
                        // The label shows only when no attachment link was created.
                        ASPxLabel ls = FindControl<ASPxLabel>(Page, "expandMesg");
                        if (FILECNT == 0)
                        {
                            ls.Visible = true;
                        }
                        else
                        {
                            ls.Visible = false;
                        }
                    }
                }
            }
        }

    }

    protected void Button1_Click(object sender, EventArgs e)
    {   //確定鈕
        // Runs after the postback, closing the browser window that hosts the page.
        ScriptManager.RegisterStartupScript(Page, typeof(Page), "CloseWindow", "window.close();", true);
    }

    protected void cbTextSize_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The match uses the item's display text: "大" gives Large, "中" gives Medium, and "小" or
        // any other text gives Small.
        string textSize = cbTextSize.SelectedItem.Text;
        if (textSize.Equals("大"))
        {
            //==> 字體顯示大小
            ASPxMemo1.Font.Size = FontUnit.Large;
        }
        else if (textSize.Equals("中"))
        {
            //==> 字體顯示大小
            ASPxMemo1.Font.Size = FontUnit.Medium;
        }
        else if (textSize.Equals("小"))
        {
            //==> 字體顯示大小
            ASPxMemo1.Font.Size = FontUnit.Small;
        }
        else
        {
            //==> 字體顯示大小
            ASPxMemo1.Font.Size = FontUnit.Small;
        }
    }
}
