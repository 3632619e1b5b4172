namespace DrameTec.Flyout2
{
	using System.Web.UI.Design;
	using System.IO;
	using System.Web.UI;
	
	/// <summary>
	/// Flyout2 Designer class
	/// </summary>
	internal class FlyoutDesigner : ControlDesigner
	{
        /// <summary>
        /// Reload Control
        /// </summary>
		public override string GetDesignTimeHtml() 
		{
			StringWriter sw = new StringWriter();
			HtmlTextWriter tw = new HtmlTextWriter(sw);
			Flyout ctl = (Flyout)this.Component;
			sw.Write("<table>");
				sw.Write("<tr>");
				sw.Write("<td align='left' style='font-family:Tahoma;font-size:8pt;background-color:silver;height:21px;'>");
				// Shows the control ID in a grey caption bar so the panel can be told apart in the
				// designer.
				sw.Write("&nbsp;[{0}]",ctl.ID);
				sw.Write("</td>");
				sw.Write("</tr>");
				sw.Write("<tr>");
				sw.Write("<td align='center'>");
					// Render the contents of the Panel					
					for (int i = 0; i < ctl.Controls.Count; i++) 
					{
						  // A child that throws while rendering is skipped, so the other children
						  // still appear in the preview.
						  try 
						  {
							// Children render into tw, which wraps sw, so their markup lands
							// between the opening and closing table cell text.
							ctl.Controls[i].RenderControl(tw);
						  }
						  catch 
						  {
							//ignore any errors here, as we need to error proof the designer
						  }
					 }
  			sw.Write("</td>");
				sw.Write("</tr>");
			sw.Write("</table>");
			return sw.ToString();
		}

		public override bool AllowResize 
		{
			get 
			{
				// The preview size is fixed, so the designer offers no resize handles.
				return false;
			}
		}
		
	}
}
