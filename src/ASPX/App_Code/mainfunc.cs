/*
 * Reads the PageTitleName app setting and passes it through ISDBNULLT, so a missing key gives an
 * empty title instead of null.
 */
using System;
using System.Web.Configuration;

namespace mainlib
{
    public class mainfunc
    {
        //==>網頁標題, 取自 Web.config 的 PageTitleName
        public string SetPageTitleName()
        {
            return ISDBNULLT(WebConfigurationManager.AppSettings["PageTitleName"]);
        }

        //==>null 或 DBNull 轉成空字串
        public string ISDBNULLT(object value)
        {
            // Handles both plain null and database nulls; any other value returns its ToString
            // text.
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }
            return value.ToString();
        }
    }
}
