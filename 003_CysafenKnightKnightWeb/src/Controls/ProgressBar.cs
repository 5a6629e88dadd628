/*
 * Web control that renders a fixed-width HTML bar; the inner block's width and its label both show
 * Value as a whole percentage of MaxValue.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cysafen.Knight.KnightWeb.Controls
{
    /// <summary>
    /// 进度条:显示Value占MaxValue的比例
    /// </summary>
    public class ProgressBar : WebControl
    {
        public float MaxValue { get; set; }

        public float Value { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            // Value is capped at MaxValue, and a non-positive MaxValue gives 0: Value 150 of 200
            // renders 75%, and Value 250 of 200 renders 100%.
            int percent = MaxValue <= 0 ? 0 : (int)Math.Round(Math.Min(Value, MaxValue) * 100 / MaxValue);
            writer.Write("<div id=\"{0}\" class=\"progressbar\" style=\"width:300px;border:1px solid #999;\"><div style=\"width:{1}%;background:#4a90d9;color:#fff;\">{1}%</div></div>", ClientID, percent);
        }
    }
}
