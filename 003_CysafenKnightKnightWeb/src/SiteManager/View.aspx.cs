/*
 * Page for viewing or editing one web site's settings: the site comes from the sitename query
 * value and the server type from Session["webtype"]. On the first request it fills the ASP.NET
 * version list and loads the site into the form. It then enables or disables the controls by
 * opertype, where "view" is read-only and any other value is editable. Domains and default
 * documents are held as space-separated strings, split into list boxes by SetDomain and SetDefDoc
 * and joined back by GetDomain and GetDefDoc. btnSet_Click writes the form into the site's
 * WebSiteInfo, saves it with SiteEdt and returns to SiteList.aspx on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;
using log4net.Config;
namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public class View : System.Web.UI.Page
    {
        /// <summary>
        /// 建站类型 iis or apache
        /// </summary>
        KnightServer.WebSvrType siteType;
        /// <summary>
        /// 目录名称
        /// </summary>
        string legtxt;
        /// <summary>
        /// 操作类型
        /// </summary>
        public string opertype;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddendefdoc;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddendomain;
        protected System.Web.UI.HtmlControls.HtmlGenericControl leg;
        protected System.Web.UI.WebControls.Panel pnlShow;
        protected System.Web.UI.WebControls.TextBox txtSiteName;
        protected System.Web.UI.WebControls.TextBox txtSitePath;
        protected System.Web.UI.WebControls.TextBox txtLogPath;
        protected System.Web.UI.WebControls.ListBox lbDomain;
        protected System.Web.UI.HtmlControls.HtmlGenericControl p1;
        protected System.Web.UI.WebControls.TextBox txtDomain;
        protected System.Web.UI.WebControls.LinkButton lbtnDomainAdd;
        protected System.Web.UI.WebControls.LinkButton lbtnDomainRemove;
        protected System.Web.UI.WebControls.ListBox lbDefDoc;
        protected System.Web.UI.HtmlControls.HtmlGenericControl p2;
        protected System.Web.UI.WebControls.TextBox txtdefdoc;
        protected System.Web.UI.WebControls.LinkButton lbtnDocAdd;
        protected System.Web.UI.WebControls.LinkButton lbtnDocRemove;
        protected System.Web.UI.WebControls.TextBox txtPort;
        protected System.Web.UI.WebControls.TextBox txtMaxNum;
        protected System.Web.UI.WebControls.TextBox txtMaxWidth;
        protected System.Web.UI.WebControls.DropDownList drlASPver;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox cboIsSingleAppPool;
        protected System.Web.UI.WebControls.Panel pnlSet;
        protected System.Web.UI.WebControls.Button btnSet;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Literal litFaile;

        /// <summary>
        /// Session["webtype"] must hold a WebSvrType; a null value makes the unboxing cast throw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //类型
            siteType = (WebSvrType)Session["webtype"];
            //操作类型  view or ahead
            opertype = Request.QueryString["opertype"];
            if (!IsPostBack)
            {
                // Order matters. SetASP must fill drlASPver before DisPlay selects the site's
                // version in it. DisPlay must run before SetControl, which reads the checkbox
                // state that DisPlay sets. DisPlay also sets legtxt to the site name, so the
                // suffix below is appended to that name.
                SetASP();
                DisPlay();
                SetControl(opertype);
                // With no sitename, legtxt is null and the legend shows only the suffix, because
                // concatenating null with a string gives the string.
                if (opertype == "view")
                {
                    legtxt += ":站点信息查看";
                }
                else
                {
                    legtxt += ":站点信息高级设置";
                }
                leg.InnerText = legtxt;
            }

        }

        
        #region 方法

        /// <summary>
        /// 页面显示
        /// </summary>
        private void DisPlay()
        {
            string sitename = Request.QueryString["sitename"];
            legtxt = sitename;
            if (!string.IsNullOrEmpty(sitename))
            {
                // A null result leaves the form empty and shows no message.
                WebSiteInfo site = InnerSvrCls.Instance.SiteInfo(siteType, sitename);
                if (site != null)
                {
                    txtSiteName.Text = sitename;
                    txtSitePath.Text = site.SiteDir;
                    txtLogPath.Text = site.SiteLogDir;
                    SetDomain(site.Domain);
                    txtPort.Text = site.Port.ToString();
                    txtMaxNum.Text = site.ConnLimit.ToString();
                    txtMaxWidth.Text = site.BandLimit.ToString();
                    // Setting Text selects the item whose value matches, so NetVer "4.0" requires
                    // an item "v4.0" from DotNetVer.
                    drlASPver.Text = "v" + site.NetVer;
                    SetDefDoc(site.DefDoc);
                    cboIsSingleAppPool.Checked = site.IsSingleAppPool;

                }

            }
        }

        /// <summary>
        /// 控制控件是否可用
        /// </summary>
        private void SetControl(string opertype)
        {
            // Anything other than exactly "view", including a missing opertype, makes the form
            // editable.
            bool isedt = opertype != "view";
            txtSiteName.Enabled = isedt;
            txtSitePath.Enabled = isedt;
            txtLogPath.Enabled = isedt;
            lbDomain.Enabled = isedt;
            lbDefDoc.Enabled = isedt;
            txtPort.Enabled = isedt;
            txtMaxNum.Enabled = isedt;
            txtMaxWidth.Enabled = isedt;
            drlASPver.Enabled = isedt;
            cboIsSingleAppPool.Disabled = !isedt;  //注意：因为这里在html 文件中的是runat="server" 的控件，其属性和控件的属性不一样所以这样设置
            // In edit mode the version list stays usable only when cboIsSingleAppPool was checked
            // by DisPlay.
            if (isedt && !cboIsSingleAppPool.Checked)
            {
                drlASPver.Enabled = false;
            }
            p1.Visible = isedt;
            p2.Visible = isedt;
            btnSet.Visible = isedt;
            btnCancel.Visible = isedt;

        }

        /// <summary>
        /// 设置绑定域名
        /// </summary>
        /// <param name="domain"></param>
        private void SetDomain(string domain)
        {
            // The value is trimmed before splitting. For example, " a.com b.com " gives items
            // a.com and b.com, and txtDomain shows a.com. A double space inside the value produces
            // an empty item.
            string alldomain = domain.Trim();
            string[] domainlist = alldomain.Split(' ');
            for (int i = 0; i < domainlist.Length; i++)
            {
                lbDomain.Items.Add(domainlist[i]);
            }

            //文本框的初始化
            if (domainlist.Length > 0)
            {
                txtDomain.Text = domainlist[0];
            }
        }

        /// <summary>
        /// 取绑定域名
        /// </summary>
        /// <returns></returns>
        private string GetDomain()
        {
            // Joins the items with single spaces, then appends the trimmed textbox value if it is
            // non-empty and not already an item. For example, items a.com and b.com with textbox
            // c.com give "a.com b.com c.com", while textbox a.com gives "a.com b.com". With an
            // empty list the result starts with a space.
            int num = lbDomain.Items.Count;
            string alldomain = string.Empty;
            string adddomain = txtDomain.Text.Trim();
            for (int i = 0; i < num; i++)
            {
                alldomain += lbDomain.Items[i].Text;
                if (i < num - 1)
                {
                    alldomain += " ";
                }

            }
            //把新加入的域名加入
            if (adddomain != "" && lbDomain.Items.FindByText(adddomain) == null)
            {
                alldomain += " ";
                alldomain += adddomain;
            }
            return alldomain;
        }

        /// <summary>
        /// 设置默认文档
        /// </summary>
        /// <param name="defdoc"></param>
        private void SetDefDoc(string defdoc)
        {
            string defdocall = defdoc;
            // Unlike SetDomain, the value is not trimmed, so leading or trailing spaces produce
            // empty items.
            string[] defdoclist = defdocall.Split(' ');
            for (int i = 0; i < defdoclist.Length; i++)
            {
                lbDefDoc.Items.Add(defdoclist[i]);
            }

            //文本框的初始化
            if (defdoclist.Length > 0)
            {
                txtdefdoc.Text = defdoclist[0];
            }

        }

        /// <summary>
        /// 取默认文档
        /// </summary>
        /// <returns></returns>
        private string GetDefDoc()
        {
            // Uses the same joining rule as GetDomain, but the textbox value is compared
            // untrimmed, so " index.html" counts as a new entry even when index.html is listed.
            int num = lbDefDoc.Items.Count;
            string defdoc = string.Empty;
            string adddefdoc = txtdefdoc.Text;
            for (int i = 0; i < num; i++)
            {
                defdoc += lbDefDoc.Items[i].Text;
                if (i < num - 1)
                {
                    defdoc += " ";
                }

            }
            //把新加入的默认文档加入
            if (adddefdoc != "" && lbDefDoc.Items.FindByText(adddefdoc) == null)
            {
                defdoc += " ";
                defdoc += adddefdoc;

            }
            return defdoc;
        }

        /// <summary>
        /// 设置ASP环境
        /// </summary>
        private void SetASP()
        {
            // Appends every string from DotNetVer. It runs only on the first request because items
            // added once are kept across postbacks when view state is on.
            string[] dotnetverlist = InnerSvrCls.Instance.DotNetVer();
            #region 设置列表

            for (int i = 0; i < dotnetverlist.Length; i++)
            {
                drlASPver.Items.Add(dotnetverlist[i]);
            }

            #endregion

        }

        #endregion

        protected void btnSet_Click(object sender, EventArgs e)
        {
            // The name from the query string identifies the site to SiteEdt even if txtSiteName
            // has been changed.
            string sitename = Request.QueryString["sitename"];//站点名称，不可更改
            WebSiteInfo site = InnerSvrCls.Instance.SiteInfo(siteType, sitename);
            long bandLimit, connLimit;
            int port;
            // All three numbers must parse before anything is changed; any failure shows litFaile
            // and saves nothing.
            if (!long.TryParse(txtMaxWidth.Text.Trim(), out bandLimit) || !long.TryParse(txtMaxNum.Text.Trim(), out connLimit) || !int.TryParse(txtPort.Text, out port))
            {
                litFaile.Visible = true;
                return;
            }
            site.BandLimit = bandLimit;
            site.ConnLimit = connLimit;
            // Both getters also include new text still sitting in the textboxes, so an entry that
            // was typed but never added is saved too.
            site.DefDoc = GetDefDoc();
            site.Domain = GetDomain();
            site.IsSingleAppPool = cboIsSingleAppPool.Checked;
            site.Name = txtSiteName.Text.Trim();
            site.NetVer = drlASPver.SelectedValue;
            site.Port = port;
            site.SiteDir = txtSitePath.Text;
            site.SiteLogDir = txtLogPath.Text;
            // Every save sets SiteStatus to true, whatever it was before.
            site.SiteStatus = true;
            if (InnerSvrCls.Instance.SiteEdt(siteType, sitename, site))
            {
                Response.Redirect("SiteList.aspx");
            }
            else
            {
                litFaile.Visible = true;
            }
        }


        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SiteList.aspx");
        }
        /// <summary>
        /// 把文本框的值添加到列表框中(默认文档)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDocAdd_Click(object sender, EventArgs e)
        {
            // The text is added even if the list already holds it; duplicates are checked only at
            // save time, against the textbox.
            string docname = txtdefdoc.Text;
            if (!string.IsNullOrEmpty(docname))
            {
                GetDefDoc();
                lbDefDoc.Items.Add(docname);

            }
        }

        /// <summary>
        /// 删除选中列表框的值(默认文档)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDocRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the click then does nothing; only
            // the first selected item is removed.
            if (lbDefDoc.SelectedIndex != -1)
            {
                lbDefDoc.Items.Remove(lbDefDoc.SelectedItem);

            }
        }

        /// <summary>
        /// 把文本框的添加到列表框中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDomainAdd_Click(object sender, EventArgs e)
        {
            // As with default documents, the domain is added without a duplicate check.
            string domainname = txtDomain.Text;
            if (!string.IsNullOrEmpty(domainname))
            {
                GetDomain();
                lbDomain.Items.Add(domainname);

            }
        }

        /// <summary>
        /// 删除选中列表框的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtnDomainRemove_Click(object sender, EventArgs e)
        {
            if (lbDomain.SelectedIndex != -1)
            {
                lbDomain.Items.Remove(lbDomain.SelectedItem);
            }
        }

    }
}
