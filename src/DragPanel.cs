namespace DrameTec.Flyout2
{
  using System;
	using System.Web.UI;
	using System.ComponentModel;

	/// <summary>
	/// DragPanel class used to drag Flyout
	/// </summary>
	public class DragPanel : Control
	{
		private Flyout parent = null;
		private string realID;
		
		/// <summary>
		/// Initialize default values of DragPanel
		/// </summary>
		public DragPanel()
		{
			// Defaults are set in the constructor so the getters never unbox a null from
			// ViewState.
			ViewState["draggingopacity"] = 100;
			ViewState["cursor"] = "move";
		}

		/// <summary>
		/// OPACITY WHERE WINDOW DRAGGED
		/// </summary>
		[Category("Behavior"),
		Description("Gets or sets the Opacity of Flyout when it is dragged.")]
		public virtual int DraggingOpacity 
		{
			get {return (int)ViewState["draggingopacity"];}
			set {ViewState["draggingopacity"] = value;}
		}

		/// <summary>
		/// CURSOR ONMOUSEOVER
		/// </summary>
		[Category("Behavior"),
		Description("Gets or sets Cursor when mouse is over the DragPanel.")]
		public virtual string Cursor 
		{
			get {return (string)ViewState["cursor"];}
			set {ViewState["cursor"] = value;}
		}

		/// <summary>
		/// Add DragPanel to handler if rendered inside Flyout.
		/// </summary>
		protected override void OnPreRender(EventArgs e) 
		{
			// The parent is found at PreRender so that Render can use it and realID is set before
			// any markup is written.
			parent = findParentControl();
			if (parent != null)
			{
				// The Flyout hands back the client id that the wrapping div must carry.
				realID = parent.registerDragPanel(this);
			}

			base.OnPreRender (e);
		}

		/// <summary>
		/// Before DragPanel is rendered, it is checked whether it is inside Flyout or not. If not render returns exeption.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			// Without a Flyout ancestor there is no client id to render, so rendering fails.
			if (parent == null)
				throw new InvalidOperationException("Drag Panel Must be inside a Flyout", null);
			writer.Write("<div id=\"{0}\">",realID);
			base.Render(writer);
			writer.Write("</div>");
		}

		/// <summary>
		/// Returns ClientID of rendered DragPanel
		/// </summary>
		public string getClientID()
		{
			return realID;
		}

		/// <summary>
		/// Used to search DragPanel
		/// </summary>
		public Flyout findParentControl()
		{
			// Walks up until it meets a control whose type name holds "ASP", i.e. a generated page
			// or user control type. If no such ancestor exists, p becomes null and the loop throws
			// NullReferenceException.
			for (Control p = Parent;p.GetType().ToString().IndexOf("ASP") < 0;p = p.Parent)
			{
				// The match is by type name, not by type, so a class whose full name contains
				// "Flyout2.Flyout" also passes the test.
				if (p.GetType().ToString().IndexOf("Flyout2.Flyout") >= 0)
				{
					return (Flyout)p;
				}
			}
			return null;
		}
	}
}
