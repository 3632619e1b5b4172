/*
 * Wraps client script registration so a control works on pages with or without an AJAX
 * ScriptManager. The constructor looks for such a manager in the page's Items and records it. Each
 * Register method then either calls the manager's method of the same name through reflection, or
 * falls back to Page.ClientScript. When the control has no page, both flags stay false and every
 * wrapper does nothing.
 */
namespace DrameTec.Flyout2
{
	using System;
	using System.Web.UI;
	using System.Reflection;

	/// <summary>
	/// Summary description for ScriptManagerHelper.
	/// </summary>
	internal class ScriptManagerHelper
	{
		/// <summary>
		/// Set only when the control has a page, which gates the Page.ClientScript fallback.
		/// </summary>
		private bool haveSM;
		private Type smType;
		private object AjaxSM;
		public bool isAjax = false;

		public ScriptManagerHelper(Control control)
		{
			if (control.Page==null)
            return;

			haveSM = true;

			// The first Items key whose text contains either ScriptManager type name is used, and
			// the loop stops there.
			foreach (System.Collections.DictionaryEntry entry in control.Page.Items)
			{
				if (entry.Key.ToString().IndexOf("Microsoft.Web.UI.ScriptManager") >= 0 ||
					entry.Key.ToString().IndexOf("System.Web.UI.ScriptManager") >= 0)
				{
					isAjax = true;

					AjaxSM  = entry.Value;//found the ajax ScriptManager
					smType = AjaxSM.GetType();

					// For these listed subclasses, reflection looks up methods on the direct base
					// type instead of the subclass.
					if (smType.FullName == "AjaxControlToolkit.ToolkitScriptManager" || smType.FullName == "System.Web.UI.AjaxScriptManager" || smType.FullName == "Telerik.Web.UI.RadScriptManager")
					{
						smType = smType.BaseType;
					}
					break;
				}
			
			}
		}

		public void RegisterClientScriptInclude(Control control, string key, string url)
		{
			// The manager's overload takes the control and its type, so the registration is keyed
			// by the control's runtime type as well as by key.
			if (isAjax)

				smType.GetMethod("RegisterClientScriptInclude", 
					new Type[] {typeof(Control), typeof(Type), typeof(string), typeof(string)})
					.Invoke(AjaxSM, new Object[] {control, 
													 control.GetType(),
													 key,
													 url});
			else if (haveSM)
				control.Page.ClientScript.RegisterClientScriptInclude(key, url);
		}
		
		public void RegisterClientScriptResource(Control control, string url)
		{
	
			if (isAjax)
				
				smType.GetMethod("RegisterClientScriptResource", 
					new Type[] {typeof(Control), typeof(Type), typeof(string)})
					.Invoke(AjaxSM, new Object[] {control, 
													 control.GetType(),
													 url});
			else if (haveSM)
				control.Page.ClientScript.RegisterClientScriptResource(control.GetType(),url);
		}
		
		/// <summary>
		/// False when no AJAX manager was found; otherwise the manager's IsInAsyncPostBack value is
		/// read by reflection, turned into text and parsed back to a bool.
		/// </summary>
		public bool IsInAsyncCallback
		{
			get
			{
				return isAjax && 
					Boolean.Parse(smType
					.GetProperty("IsInAsyncPostBack")
					.GetValue(AjaxSM, null).ToString());
			}
		}
		
		public void RegisterStartupScript(Control control, string key, string script, bool includeScriptTags)
		{
			if (isAjax)
				smType.GetMethod("RegisterStartupScript", 
					new Type[] {typeof(Control), typeof(Type), typeof(string), typeof(string), typeof(bool)})
					.Invoke(AjaxSM, new Object[] {control, 
													 control.GetType(),
													 key,
													 script,
													 includeScriptTags});
			else if (haveSM)
				control.Page.ClientScript.RegisterStartupScript(control.GetType(),key,script,includeScriptTags);
		}
		
		public void RegisterClientScriptBlock(Control control, string key, string script, bool includeScriptTags)
		{
			if (isAjax)
				smType.GetMethod("RegisterClientScriptBlock", 
					new Type[] {typeof(Control), typeof(Type), typeof(string), typeof(string), typeof(bool)})
					.Invoke(AjaxSM, new Object[] {control, 
													 control.GetType(),
													 key,
													 script,
													 includeScriptTags});
			else if (haveSM)
				control.Page.ClientScript.RegisterClientScriptBlock(control.GetType(),key,script,includeScriptTags);
		}

		/// <summary>
		/// Unlike the other wrappers, the manager's overload here takes no type argument, only the
		/// control, the name and the value.
		/// </summary>
		public void RegisterHiddenField(Control control, string name, string value)
		{
			if (isAjax)
				smType.GetMethod("RegisterHiddenField", 
					new Type[] {typeof(Control), typeof(string), typeof(string)})
					.Invoke(AjaxSM, new Object[] {control, 
													 name,
													 value});
			else if (haveSM)
				control.Page.ClientScript.RegisterHiddenField(name,value);
		}
	}
}
