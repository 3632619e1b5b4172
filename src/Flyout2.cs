/*
 * An ASP.NET server control that renders its child controls into a hidden, fully transparent div
 * and emits client script that builds one client-side Flyout2 object for each ID listed in
 * AttachTo. Every setting lives in ViewState, and the constructor seeds each key so the casting
 * getters can read them. OnLoad registers the embedded script file through the page header or the
 * script manager helper and records success in ScriptResourceRendered. Render reads that flag to
 * decide whether to write the script tag inline, collects effect objects from the effect flags,
 * then calls createscript once per attached ID and writes or registers the result. Drag panels
 * added through registerDragPanel before Render are emitted inside every generated init function.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using DrameTec;

[assembly: WebResource("DrameTec.Flyout2.script.flyout2.min.js", "text/javascript")]
 
namespace DrameTec.Flyout2
{
    /// <summary>
    /// Flyout Control.
    /// </summary>
    [ToolboxData("<{0}:Flyout runat=\"server\">[Flyout]</{0}:Flyout>"),
    DefaultProperty("Flyout"),
    Designer(typeof(FlyoutDesigner))] 
    public class Flyout : System.Web.UI.Control, INamingContainer
    {
        /// <summary>
        /// Assigned anew in both OnLoad and Render. createscript reads isAjax from it, so
        /// createscript depends on Render having set it first.
        /// </summary>
        private ScriptManagerHelper myScriptManager = null;
        
        /// <summary>
        /// Gets or sets ID of the element which Flyout will be attached to.
        /// </summary>
        [Category("Initiation"),
        Description("Gets or sets ID of the element which Flyout will be attached to.")] 
        public virtual string AttachTo
        {
            // Holds a comma-separated list whose entries are either a server ID or the form
            // "Tag[ID]". seperateIDs calls string methods on it, so it must not be null; the
            // constructor seeds an empty string.
            get{return (string)ViewState["targetid"];}
            set{ViewState["targetid"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the open event type of flyout
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the open event type of flyout")] 
        public virtual OpenEvents OpenEvent
        {
            // Each of these getters unboxes the ViewState value directly, so it works only because
            // the constructor stores a value of the matching type under the same key.
            get{return (OpenEvents)ViewState["openevent"];}
            set{ViewState["openevent"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the close event type of flyout
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the close event type of flyout")] 
        public virtual CloseEvents CloseEvent
        {
            get{return (CloseEvents)ViewState["closeevent"];}
            set{ViewState["closeevent"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the time Flyout need to open.
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the time Flyout need to open.")] 
        public virtual int OpenTime
        {
            // Emitted as a bare number in the client constructor call; the constructor default is
            // 200.
            get{return (int)ViewState["opentime"];}
            set{ViewState["opentime"] = value;}
        }  
        
        /// <summary>
        /// Gets or sets the time Flyout between when flyout open and when flyout fully close
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the time Flyout between when flyout open and when flyout fully close")] 
        public virtual int CloseTime
        {
            get{return (int)ViewState["closetime"];}
            set{ViewState["closetime"] = value;}
        }  
        
        /// <summary>
        /// Gets or sets resolution which is how many frame Flyout will draw when openning. The higher value the smoother.
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets resolution which is how many frame Flyout will draw when openning. The higher value the smoother.")] 
        public virtual int Resolution
        {
            // Passed through as a bare number in the client constructor call; the constructor
            // default is 10.
            get{return (int)ViewState["resolution"];}
            set{ViewState["resolution"] = value;}
        }  

        /// <summary>
        /// Gets or sets relative Left of Flyout to Left of AttachTo element when Position is ABSOLUTE.
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets relative Left of Flyout to Left of AttachTo element when Position is ABSOLUTE.")] 
        public virtual int RelativeLeft
        {
            // Written as a numeric argument right after Resolution; together with RelativeTop it
            // forms the offset pair in the client call.
            get{return (int)ViewState["left"];}
            set{ViewState["left"] = value;}
        }  
        
        /// <summary>
        /// Gets or sets relative LTop of Flyout to Top of AttachTo element when Position is ABSOLUTE.
        /// </summary>
        [Category("Layout"),
        Description(" Gets or sets relative LTop of Flyout to Top of AttachTo element when Position is ABSOLUTE.")] 
        public virtual int RelativeTop
        {
            get{return (int)ViewState["top"];}
            set{ViewState["top"] = value;}
        }  
        
        /// <summary>
        /// Gets or sets the delay time which is how long FlyBox will wait before closing when user move mouse out of Flyout.
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the delay time which is how long FlyBox will wait before closing when user move mouse out of Flyout.")] 
        public virtual int DelayTime
        {
            get{return (int)ViewState["delaytime"];}
            set{ViewState["delaytime"] = value;}
        }
              
        /// <summary>
        /// Gets or sets the built-in common used relative postion of Flyout to position of AttachTo element.
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the built-in common used relative postion of Flyout to position of AttachTo element.")] 
        public virtual PositionStyle Position
        {
            // Written to the client by enum name inside quotes, for example 'BOTTOM_CENTER', so
            // renaming a member changes the script.
            get{return (PositionStyle)ViewState["position"];}
            set{ViewState["position"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the Alignment with AttachTo element. 
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the Alignment with AttachTo element. ")] 
        public virtual AlignStyle Align
        {
            get{return (AlignStyle)ViewState["align"];}
            set{ViewState["align"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the Opacity 
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the Opacity ")] 
        public virtual int Opacity
        {
            get{return (int)ViewState["opacity"];}
            set{ViewState["opacity"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the PageOpacity 
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the PageOpacity ")] 
        public virtual int PageOpacity
        {
            // Written as the last argument of the client constructor call; the constructor default
            // is 25.
            get{return (int)ViewState["PageOpacity"];}
            set{ViewState["PageOpacity"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the PageColor 
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the PageColor ")] 
        public virtual string PageColor
        {
            // Written inside single quotes in the client call; createscript calls ToString on it,
            // so a null value throws during Render.
            get{return (string)ViewState["PageColor"];}
            set{ViewState["PageColor"] = value;}
        }
        
        /// <summary>
        /// Filled only by Render from FadingEffect, NoneEffect, SlidingEffect and FlyingEffect.
        /// When it is empty, createscript registers a middle-center flying effect as the open
        /// effect instead.
        /// </summary>
        [Browsable(false)]
        private ArrayList OpenEffects
        {
            get{return (ArrayList)ViewState["openeffects"];}
            set{ViewState["openeffects"] = value;}
        }  
        
        /// <summary>
        /// Mirrors OpenEffects: Render adds one entry here for each entry it adds there, in the
        /// same order.
        /// </summary>
        [Browsable(false)]
        private ArrayList CloseEffects
        {
            get{return (ArrayList)ViewState["closeeffects"];}
            set{ViewState["closeeffects"] = value;}
        }  
        
        /// <summary>
        /// Filled through registerDragPanel. For every attached ID, createscript emits one rDP call
        /// per entry, so each panel is wired to every client object this control creates.
        /// </summary>
        [Browsable(false)]
        public virtual ArrayList DragPanels
        {
            get{return (ArrayList)ViewState["dragpanels"];}
            set{ViewState["dragpanels"] = value;}
        } 
        
        /// <summary>
        /// Set function for Close event
        /// </summary>
        [Category("Behavior"),
        Description("Set function for Close event")]
        public virtual string OnClientClose
        {
            get{return (string)ViewState["onclientclose"];}
            // The value is trimmed so createscript's test for a leading "function" still matches
            // text that starts with spaces. An empty string means no handler is emitted.
            set{ViewState["onclientclose"] = value.Trim();}
        }
        
        /// <summary>
        /// Set function for Open event
        /// </summary>
        [Category("Behavior"),
        Description("Set function for Open event")]
        public virtual string OnClientOpen
        {
            get{return (string)ViewState["onclientopen"];}
            set{ViewState["onclientopen"] = value.Trim();}
        }
        
        /// <summary>
        /// Set function for Init event
        /// </summary>
        [Category("Behavior"),
        Description("Set function for Init event")]
        public virtual string OnClientInit
        {
            get{return (string)ViewState["onclientinit"];}
            set{ViewState["onclientinit"] = value.Trim();}
        }

        /// <summary>
        /// Get or set whether Flyotu shown in modal mode
        /// </summary>
        [Category("IsModal"),
        Description("Get or set whether Flyotu shown in modal mode")]
        public virtual bool IsModal
        {
            // Sent to the client as a lowercase literal, true or false.
            get{return (bool)ViewState["IsModal"];}
            set{ViewState["IsModal"] = value;}
        }

        
        /// <summary>
        /// ClearType
        /// </summary>
        [Category("ClearType"),Description("ClearType")]
        public virtual bool ClearType
        {
            get{return (bool)ViewState["ClearType"];}
            set{ViewState["ClearType"] = value;}
        }
        
        /// <summary>
        /// Gets or sets type of FlyingEffect.
        /// </summary>
        [Category("Effects"),
        Description("Gets or sets type of FlyingEffect.")] 
        public virtual FlyingEffectStyle FlyingEffect
        {
            get{return (FlyingEffectStyle)ViewState["flyingeffect"];}
            set{ViewState["flyingeffect"] = value;}
        }
        
        /// <summary>
        /// Gets or sets type of Sliding Effect .
        /// </summary>
        [Category("Effects"),
        Description("Gets or sets type of Sliding Effect .")] 
        public virtual SlidingEffectStyle SlidingEffect
        {
            get{return (SlidingEffectStyle)ViewState["slidingeffect"];}
            set{ViewState["slidingeffect"] = value;}
        }
        
        /// <summary>
        /// Gets or sets the SlidingRange effect.
        /// </summary>
        [Category("Effects"),
        Description("Gets or sets the SlidingRange effect.")] 
        public virtual int SlidingRange
        {
            get{return (int)ViewState["slidingrange"];}
            set{ViewState["slidingrange"] = value;}
        } 
        
        /// <summary>
        /// Gets or sets whether Fading effect is on.
        /// </summary>
        [Category("Effects"),
        Description("Gets or sets whether Fading effect is on.")] 
        public virtual bool FadingEffect
        {
            get{return (bool)ViewState["fadingeffect"];}
            set{ViewState["fadingeffect"] = value;}
        }  
        
        /// <summary>
        /// Gets or sets whether no effect is used.
        /// </summary>
        [Category("Effects"),
        Description("Gets or sets whether no effect is used.")] 
        public virtual bool NoneEffect
        {
            get{return (bool)ViewState["noneeffect"];}
            set{ViewState["noneeffect"] = value;}
        }    
        
        /// <summary>
        /// Gets or sets whether Flyout is on Debug Mode.
        /// </summary>
        [Description("Gets or sets whether Flyout is on Debug Mode.")] 
        public virtual bool DebugMode
        {
            // When true, the generated init function shows an alert with the server ID if
            // construction throws. The constructor turns it on by default.
            get{return (bool)ViewState["DebugMode"];}
            set{ViewState["DebugMode"] = value;}
        } 
        
        /// <summary>
        /// Gets or sets the zIndex of Flyout.
        /// </summary>
        [Category("Layout"),
        Description("Gets or sets the zIndex of Flyout.")] 
        public virtual int zIndex
        {
            // Emitted as a bare number; the constructor default is 0.
            get{return (int)ViewState["zindex"];}
            set{ViewState["zindex"] = value;}
        }  
        
        /// <summary>
        /// get the correct ClientID of Flyout in both Ajax and Non-Ajax context
        /// </summary>
        public string getClientID()
        {        
            // seperateIDs builds its list from the end of AttachTo, so IDs[0] is the last entry.
            // For "a, b[c]" the list is ["b[c]", "a"], and the result is ClientID + "c".
            ArrayList IDs =seperateIDs(AttachTo);
            if (IDs.Count<=0)
                return ClientID;
            else 
                return ClientID +getcorrectAttachTo((string)IDs[0]);
        }
        
        /// <summary>
        /// get the correct ClientID of Flyout in both Ajax and Non-Ajax context
        /// </summary>
        public string getClientID(string AttachToID)
        {
            // Compares the trimmed argument with each raw entry, tag form included. For AttachTo
            // "P1[B1]" the argument must be "P1[B1]", and the result is ClientID + "B1"; with no
            // match the plain ClientID is returned.
            AttachToID=AttachToID.Trim();
            ArrayList IDs =seperateIDs(AttachTo);
            for (int i=0;i<IDs.Count; i++)
            {
                if (AttachToID==((string)IDs[i]))
                    return ClientID +getcorrectAttachTo((string)IDs[i]);
            }
           return ClientID;
        }     
      
        /// <summary>
        /// The returned ID uses the panel's zero-based position in the list, so the third panel
        /// registered gets ClientID + "_dnd_2". Registration order therefore fixes each panel's
        /// client ID.
        /// </summary>
        internal string registerDragPanel(DragPanel dp)
        {
            DragPanels.Add(dp);
            int count= DragPanels.Count -1;
            return ClientID+"_dnd_"+count;
        }
        
        /// <summary>
        /// Register the script resource in both Ajax and Non-Ajax context.
        /// </summary>
        public bool RegisterScriptResource(string url) 
        {
            // Returns false without a server form. OnLoad stores that result in
            // ScriptResourceRendered, so Render then writes the script tag inline.
            if(Page.Form == null) 
                return false;

            // Determine header
            HtmlHead head = Page.Header;
            ScriptManagerHelper sm1 = new ScriptManagerHelper(this);
            // Without a head element, the include goes through the script manager helper, and any
            // exception from it is reported as false.
            if(head == null) 
            {
                try
                {
                    sm1.RegisterClientScriptInclude(this, "RegisterScriptReference", url);
                    return true;
                } 
                catch 
                {
                    return false;
                }
            }
            else 
            {
                // Loop through controls, try to find include
                bool include = true;
                // A generic control whose src matches the URL case-insensitively counts as already
                // included, so several of these controls on one page add a single header script.
                foreach(Control c in head.Controls) 
                {
                    HtmlGenericControl lit = c as HtmlGenericControl;
                    if(lit != null && url.Equals(lit.Attributes["src"], StringComparison.OrdinalIgnoreCase)) 
                    {
                        include = false;
                        break;
                    }
                }
                // If include not found, add it
                if(include)
                {
                    try
                    {
                        // If adding the element to the header throws, the catch falls back to the
                        // script manager helper, and its success or failure becomes the result.
                        HtmlGenericControl htmlScript = new HtmlGenericControl("script");
                        htmlScript.Attributes.Add("type", "text/javascript");
                        htmlScript.Attributes.Add("src", url);
                        htmlScript.Attributes.Add("id", "jorra1");
                        head.Controls.Add(htmlScript);
                    }
                    catch
                    {
                        try
                        {
                            sm1.RegisterClientScriptInclude(this, "RegisterScriptReference", url);
                            return true;
                        } 
                        catch 
                        {
                            return false;
                        }
                    }
                }
                // Also returned when a matching include already existed and nothing was added.
                return true;
            }
        }
        
        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e) 
        {
            base.OnLoad(e);
            // register script with ScriptManager control 
            myScriptManager = new ScriptManagerHelper(this);

            // Both OnLoad and Render build the URL from the same embedded resource name, which
            // must match the WebResource attribute at the top of the file.
            string url = Page.ClientScript.GetWebResourceUrl(this.GetType(), "DrameTec.Flyout2.script.flyout2.min.js");
            // The URL is escaped as &amp; only on plain pages, where it ends up in a raw HTML
            // attribute.
            if(    myScriptManager.isAjax == false && CheckAjaxPageInheritance() == false) 
            {
                // Each raw & becomes &amp;, so a query string with two parameters keeps valid
                // markup inside the src attribute.
                url = url.Replace("&", "&amp;");
            }
            // During an Ajax async callback no registration is attempted, so
            // ScriptResourceRendered stays false and Render writes the script tag inline into the
            // partial response.
            if( ( myScriptManager.isAjax && myScriptManager.IsInAsyncCallback == false) || myScriptManager.isAjax == false) 
            {
                ScriptResourceRendered = RegisterScriptResource(url);
            }
        }

        /// <summary>
        /// Render
        /// </summary>
        protected override void Render(HtmlTextWriter writer) 
        {
            bool isInForm=true;
            myScriptManager = new ScriptManagerHelper(this);
            ArrayList IDs =seperateIDs(AttachTo);
           
            try
            {
                // Throws when the control is not inside a server form. isInForm then becomes
                // false, and the init scripts are written inline instead of registered as startup
                // scripts.
                Page.VerifyRenderingInServerForm(this);
            }
            catch
            {
                isInForm=false;
            }
            writer.Write("\n\n<!-- obout Flyout v."+myVersion+"  http://www.vendor.example  -->\n\n");
            writer.WriteBeginTag("div");
            writer.WriteAttribute("id",ClientID+"_content");
            // The content starts hidden and at zero opacity; the client object finds it by the
            // ClientID + "_content" ID that createscript passes.
            writer.WriteAttribute("style","display:none;filter:alpha(opacity=0);-moz-opacity:0;opacity:0;");
            writer.Write(">");
            // Child controls render inside the hidden div, so markup placed in this control
            // becomes the flyout content.
            base.Render(writer); 
            writer.WriteEndTag("div");
            writer.Write("<div id=\"{0}\"></div>",ClientID+"_contentbox");  
            
            // Covers pages where OnLoad did not register the script, including pages with no form
            // and async callbacks. Setting the flag afterwards prevents a second tag in the same
            // request.
            if (ScriptResourceRendered == false)
            {
                string url = Page.ClientScript.GetWebResourceUrl(this.GetType(), "DrameTec.Flyout2.script.flyout2.min.js");
                if(myScriptManager.isAjax == false && CheckAjaxPageInheritance() == false) 
                {
                    url = url.Replace("&", "&amp;");
                }
                writer.Write("<script type=\"text/javascript\" src=\"" + url + "\" id=\"jorra3\"></script>");
                ScriptResourceRendered = true;
            }
            
            // Effects are added in a fixed order: fading, none, sliding, then flying. createscript
            // registers them in list order, and each flag adds an entry to both the open and the
            // close list.
            if(FadingEffect)
            {
                OpenEffects.Add(new DrameTec.Flyout2.Effects.Fading());
                CloseEffects.Add(new DrameTec.Flyout2.Effects.Fading());
            }
            if(NoneEffect)
            {
                OpenEffects.Add(new DrameTec.Flyout2.Effects.None());
                CloseEffects.Add(new DrameTec.Flyout2.Effects.None());
            }
            if(SlidingEffect != SlidingEffectStyle.NONE)
            {
                OpenEffects.Add(new DrameTec.Flyout2.Effects.Sliding(SlidingEffect,SlidingRange));
                CloseEffects.Add(new DrameTec.Flyout2.Effects.Sliding(SlidingEffect,SlidingRange));
            }
            if(FlyingEffect != FlyingEffectStyle.NONE)
            {
                    OpenEffects.Add(new DrameTec.Flyout2.Effects.Flying(FlyingEffect));
                    CloseEffects.Add(new DrameTec.Flyout2.Effects.Flying(FlyingEffect));
            }
            
            // One client object is created per entry. lastobj is true at the final index, which is
            // the first entry in AttachTo because the list is reversed.
            for (int i=0;i<IDs.Count; i++)
            {
                string realID =ClientID+getcorrectAttachTo((string)IDs[i]);
                // Inline script is used outside a server form, or when the page derives from the
                // Ajax base page type checked below. Otherwise the script is registered under
                // realID as its key.
                if (isInForm==false || CheckAjaxPageInheritance())
                {
                    writer.Write(createscript(realID, (string)IDs[i] , (i==IDs.Count-1), true));
                }
                else 
                {
                    myScriptManager.RegisterStartupScript(this, realID,createscript(realID,(string)IDs[i] , i==IDs.Count-1, false ),true);
                }
            }
        }

        /// <summary>
        /// A depth-first search that checks each child before descending into it and returns the
        /// first match, or null. An empty id matches the first child found, so callers test for an
        /// empty string before calling it.
        /// </summary>
        private Control findControl(Control where, string id)
        {
            if (where==null) return null;
            
            foreach (Control child in where.Controls)
            {
                 if (child.ID == id || id=="")
                    return child;
                else if (child.HasControls())
                {
                    Control returnedControl = findControl(child, id);
                    if (returnedControl != null)
                        return returnedControl;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Split the comma separated AttachTo value into single IDs
        /// </summary>
        private ArrayList seperateIDs(string textIDs)
        {
            // Splits from the right with LastIndexOf. For "a, b, c" it adds "c", then "b", then
            // "a", stopping when no comma remains. An empty string yields [""], and a leading
            // comma at index 0 ends the loop, so ",a" yields ["a"].
            ArrayList templist = new ArrayList();
            int tmpcount=1;
            while (tmpcount>0)
            {
                tmpcount =textIDs.LastIndexOf(",");
                string tmp= textIDs.Substring(tmpcount+1);
                textIDs = tmpcount>0 ? textIDs.Substring(0,tmpcount):textIDs;
                templist.Add(tmp.Trim());
            }
            return templist;
        }
        
        /// <summary>
        /// create the javascript for initiating this Flyout
        /// </summary>
        private string createscript(string realID,string attachto , bool lastobj,bool inscript)
        {
            // The script declares a global named realID and a function init + realID that builds a
            // Flyout2 with positional arguments. It then registers effects and drag panels,
            // assigns client handlers, and schedules itself. The argument order below must match
            // the client constructor.
            StringBuilder sb = new StringBuilder();
            if (inscript)
                sb.Append("<script type='text/javascript' >");
            sb.AppendFormat("var {0};",realID);
            sb.AppendFormat("function init{0}(attempt)",realID);
            sb.Append("{");
            sb.Append("try");
            sb.Append("{");
            // The margin setup runs only once per page, because it is skipped after styleTopMargin
            // is defined.
            sb.AppendFormat("if(typeof __flyoutGlobal.styleTopMargin == 'undefined')__flyoutGlobal.executeMargins();{0}=new Flyout2(",realID);
            sb.AppendFormat("'{0}'",realID);
            sb.Append(",");
            string attachtotagname="";
            // A bracket at index 0 does not count. For "Panel1[Button1]", attachto becomes
            // "Button1" and the tag name becomes "Panel1".
            if (attachto.IndexOf("[")>0 && attachto.IndexOf("]")>0)
            {
                string tmpattachto = attachto;
                int beginattachtotagname = tmpattachto.IndexOf("[");
                int endattachtotagname = tmpattachto.IndexOf("]");
                attachto = tmpattachto.Substring(beginattachtotagname+1,endattachtotagname -beginattachtotagname -1);
                attachtotagname = tmpattachto.Substring(0,beginattachtotagname);
            }

            if (attachto!=string.Empty)
            {
                // A server ID found under the naming container is replaced by its rendered
                // ClientID; an ID that is not found is written unchanged. The empty check keeps
                // findControl from matching the first child.
                Control atObject =findControl(this.NamingContainer, attachto);
                if (atObject!=null)
                   attachto = atObject.ClientID;
            }
            sb.AppendFormat("'{0}'",attachto);
            sb.Append(",");

            // The tag name is resolved the same way. An empty or unresolved name is written as it
            // stands, so the argument is always present.
            Control tagControl = null;
            if (attachtotagname!="")
            {
                tagControl = findControl(this.NamingContainer, attachtotagname);
                 if (tagControl!=null)
                   sb.AppendFormat("'{0}'",tagControl.ClientID);
            }
            if (tagControl==null)
                sb.AppendFormat("'{0}'",attachtotagname);
            sb.Append(",");
            sb.AppendFormat("'{0}'",ClientID+"_content");
            sb.Append(",");
            sb.AppendFormat("'{0}'",Position);
            sb.Append(",");
            sb.AppendFormat("'{0}'",Align);
            sb.Append(",");
            sb.AppendFormat("'{0}'",OpenEvent);
            sb.Append(",");
            sb.AppendFormat("'{0}'",CloseEvent);
            sb.Append(",");
            sb.AppendFormat("{0}",OpenTime.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",CloseTime.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",DelayTime.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",Resolution.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",RelativeLeft.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",RelativeTop.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",Opacity.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",zIndex.ToString());
            sb.Append(",");
            // Booleans are lowercased so that True and False become JavaScript literals.
            sb.AppendFormat("{0}",lastobj.ToString().ToLower());
            sb.Append(",");
            sb.AppendFormat("{0}",DebugMode.ToString().ToLower());
            sb.Append(",");
            sb.AppendFormat("{0}",IsModal.ToString().ToLower());
            sb.Append(",");
            sb.AppendFormat("{0}",ClearType.ToString().ToLower());
            sb.Append(",");
            sb.AppendFormat("'{0}'",PageColor.ToString());
            sb.Append(",");
            sb.AppendFormat("{0}",PageOpacity.ToString());
            sb.Append(");");

            // Effects and drag panels are registered only when the new object exposes removeOCB.
            sb.AppendFormat("if ({0}.removeOCB!=null)",realID);
            sb.Append("{");
            if (OpenEffects.Count >0)   
            {
                for (int i=0;i<OpenEffects.Count;i++)
                    sb.AppendFormat("{0}.registerOpenEffect({1});",realID,((DrameTec.Flyout2.Effects.Effect)OpenEffects[i]).renderInit());
            }
            else
            {
                // Fallback used when no effect flag was set, which is the case with the
                // constructor defaults.
                sb.AppendFormat("{0}.registerOpenEffect({1});",realID,new DrameTec.Flyout2.Effects.Flying(FlyingEffectStyle.MIDDLE_CENTER).renderInit());
            }
            if (CloseEffects.Count >0)   
            {
                for (int i=0;i<CloseEffects.Count;i++)
                    sb.AppendFormat("{0}.registerCloseEffect({1});",realID,((DrameTec.Flyout2.Effects.Effect)CloseEffects[i]).renderInit());
            }
            else
            {
                sb.AppendFormat("{0}.registerCloseEffect({1});",realID,new DrameTec.Flyout2.Effects.Flying(FlyingEffectStyle.MIDDLE_CENTER).renderInit());
            }
            // The second rDP argument joins the panel's client ID with the resolved attachto,
            // which may be a ClientID rather than the bare ID used in realID.
            for (int i=0;i<DragPanels.Count;i++)
                sb.AppendFormat("{0}.rDP('{1}','{2}',{3},'{4}');",realID,((DragPanel)DragPanels[i]).getClientID(), ((DragPanel)DragPanels[i]).getClientID() + attachto, ((DragPanel)DragPanels[i]).DraggingOpacity,((DragPanel)DragPanels[i]).Cursor );
            
            sb.Append("}");
            sb.Append("}");
            sb.Append("catch(e)");
            sb.Append("{");
            if (DebugMode)
                sb.AppendFormat("alert(\"Failed to initialize [{0}] \\n.Error:\"+e.message+\"\\nPlease contact support@vendor.example for support.\");",ID);
            sb.Append("}");
            // Handler text that starts with "function" is assigned as it stands. Other text is
            // wrapped: OnClientOpen "alert(1)" gives realID.OnOpen=function(){alert(1)};.
            if (OnClientInit!="" || OnClientOpen!="" || OnClientClose!="")
            {
                    sb.Append("try");
                    sb.Append("{");
                    
                    if (OnClientInit!="")
                    {
                        if (OnClientInit.IndexOf("function")==0)
                            sb.AppendFormat("{0}.OnInit={1};",realID,OnClientInit);
                        else 
                        {
                            sb.AppendFormat("{0}.OnInit=function()",realID);
                            sb.Append("{");
                            sb.Append(OnClientInit);
                            sb.Append("};");
                        }
                    }
                    if (OnClientOpen!="")
                    {
                        if (OnClientOpen.IndexOf("function")==0)
                            sb.AppendFormat("{0}.OnOpen={1};",realID,OnClientOpen);
                        else 
                        {
                            sb.AppendFormat("{0}.OnOpen=function()",realID);
                            sb.Append("{");
                            sb.Append(OnClientOpen);
                            sb.Append("};");
                        }
                    }
                    if (OnClientClose!="")
                    {
                        if (OnClientClose.IndexOf("function")==0)
                            sb.AppendFormat("{0}.OnClose={1};",realID,OnClientClose);
                        else 
                        {
                            sb.AppendFormat("{0}.OnClose=function()",realID);
                            sb.Append("{");
                            sb.Append(OnClientClose);
                            sb.Append("};");
                        }
                    }

                    sb.Append("}");
                    sb.Append("catch(ex)");
                    sb.Append("{");
                    sb.Append("alert('Error:'+ex);");
                    sb.Append("}");
            }
            sb.Append("}");
            // With Ajax, init runs as soon as the script executes, with 1. Otherwise the previous
            // window.onload is kept and called first, and init runs with 0 through a zero-delay
            // timeout.
            if (myScriptManager.isAjax)
            {
                sb.AppendFormat("init{0}(1);",realID);
            }
            else
            {
                sb.AppendFormat("old{0}load = window.onload;",realID);
                sb.Append("window.onload=function(evt)");
                sb.Append("{");
                sb.AppendFormat("if (old{0}load!=null) old{0}load();",realID);
                sb.Append("setTimeout(function(){init" + realID + "(0);},0);" );
                sb.Append("};");                       
            }
            
            if (inscript)
                sb.Append("</script> ");
            return sb.ToString();
        }
        
        /// <summary>
        /// get the ID inside the square brackets, if any
        /// </summary>
        private string getcorrectAttachTo(string tmp)
        {
            // Uses the same bracket rule as createscript: "Panel1[Button1]" gives "Button1", while
            // "Button1" and "[x]" come back unchanged. realID therefore uses the bare server ID,
            // not the resolved ClientID.
            if (tmp.IndexOf("[")>0 && tmp.IndexOf("]")>0)
            {
                int j =tmp.IndexOf("[");
                int k =tmp.IndexOf("]");
                return tmp.Substring(j+1,k-j-1);
            }
            return tmp;
        }
        
        /// <summary>
        /// Check whether this page is inherited from oboutAJAXPage.
        /// </summary>
        private bool CheckAjaxPageInheritance()
        {
            // Compares each base type's full name with the Ajax page type name. To go one level
            // deeper it creates an instance of the current base type, and any type that Activator
            // cannot create ends the walk with false.
            Type PageBaseType = Page.GetType().BaseType;
            // iterate all base types while ...
            while(PageBaseType != null) 
            {
                // check if base type is oboutAJAXPage
                if(PageBaseType.ToString() == "DrameTec.oboutAJAXPage") 
                    return true;

                // step one level deeper
                try
                {
                    PageBaseType = Activator.CreateInstance(PageBaseType).GetType().BaseType;
                }
                catch
                {
                    return false;
                }
            }

            // ok, this page is not inherited from oboutAJAXPage
            return false;
        }
        /// <summary>
        /// Set ScriptResourceRendered to true if the JS is rendered. Default is false.
        /// </summary> 
        private bool ScriptResourceRendered = false;
        /// <summary>
        /// Written into the HTML comment that Render emits before the content div.
        /// </summary>
        private string myVersion = "2.0.5.0";
        /// <summary>
        /// Constructor.
        /// </summary>
        public Flyout()
        {
            // Seeds every ViewState key that a getter casts; a key added without a seed would make
            // its getter throw on first read.
            ViewState["targetid"]="";
            ViewState["opentime"]=200;
            ViewState["closetime"]=200;
            ViewState["resolution"]=10;
            ViewState["left"]=0;
            ViewState["top"]=0;
            ViewState["delaytime"]=200;
            ViewState["opacity"]=100;
            
            ViewState["position"]=PositionStyle.BOTTOM_CENTER;
            ViewState["align"]=AlignStyle.MIDDLE;
            ViewState["openevent"]=OpenEvents.ONMOUSEOVER;
            ViewState["closeevent"]=CloseEvents.ONMOUSEOUT;
            
            ViewState["openeffects"]=new ArrayList();
            ViewState["closeeffects"]=new ArrayList();
            ViewState["dragpanels"]=new ArrayList();
            
            ViewState["zindex"]=0;
            ViewState["onclientclose"]="";
            ViewState["onclientopen"]="";
            ViewState["onclientinit"]="";
            
            ViewState["flyingeffect"]=FlyingEffectStyle.NONE;
            ViewState["slidingeffect"]=SlidingEffectStyle.NONE;
            ViewState["fadingeffect"]=false;
            ViewState["noneeffect"]=false;
            ViewState["slidingrange"]=10;
            
            ViewState["IsModal"]=false;
            ViewState["PageOpacity"]=25;
            ViewState["PageColor"]="#DDDDDD";
            
            ViewState["DebugMode"]=true;
            ViewState["ClearType"]=false;
        }
    }

    /// <summary>
    /// Position Style Enumeration
    /// </summary>
    public enum PositionStyle
    {
        /// <summary>
        /// Written to the client by name; this member is the one the RelativeLeft and RelativeTop
        /// descriptions refer to.
        /// </summary>
        ABSOLUTE,
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT
    }
    
    /// <summary>
    /// Align Stype Enumeration
    /// </summary>
    public enum AlignStyle
    {
        LEFT,
        RIGHT,
        TOP,
        MIDDLE,
        BOTTOM
    }
    
    /// <summary>
    /// Open Event Type Enumeration
    /// </summary>
    public enum OpenEvents
    {
        /// <summary>
        /// Written to the client by name; the constructor default is ONMOUSEOVER.
        /// </summary>
        ONMOUSEOVER,
        ONCLICK,
        ONRIGHTCLICK,
        ONFOCUS,
        /// <summary>
        /// Sent as the string 'NONE', like the other members.
        /// </summary>
        NONE
    }
    
    /// <summary>
    /// Close Event Type Enumeration
    /// </summary>
    public enum CloseEvents
    {
        /// <summary>
        /// Written to the client by name; the constructor default is ONMOUSEOUT.
        /// </summary>
        ONMOUSEOUT,
        ONFOCUSOUT,
        NONE
    }
    
    /// <summary>
    /// Sliding Effect Style Enumeration
    /// </summary>
    public enum SlidingEffectStyle
    {
        LEFT,
        RIGHT,
        TOP,
        /// <summary>
        /// Render tests against NONE by name, so its place among the members does not affect that
        /// check.
        /// </summary>
        NONE,
        BOTTOM
    }
     
    /// <summary>
    /// Flying Effect Style Enumeration
    /// </summary>
    public enum FlyingEffectStyle
    {
        /// <summary>
        /// NONE is the constructor default and makes Render skip the flying effect. MIDDLE_CENTER
        /// is also the fallback effect when no other effect is set.
        /// </summary>
        NONE,
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT
    }
}
