// 替代品 (stand-in): DevExpress 的 ASP.NET 控制項是商業套件, 這裡以同功能的 ASP.NET 控制項代替, 只有網頁用到的成員
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxComboBox : DropDownList { }

    public class ASPxMemo : TextBox
    {
        public ASPxMemo() { TextMode = TextBoxMode.MultiLine; }
    }

    public class ASPxLabel : Label { }

    public class ASPxHyperLink : HyperLink
    {
        /// <summary>
        /// Only stored here; DevExpress uses it to build CSS class names.
        /// </summary>
        public string CssPostfix { get; set; }
    }
}

namespace DevExpress.Web.ASPxPanel
{
    public class ASPxPanel : Panel { }
}
