using System;
using System.ComponentModel;
using System.Web.UI;
using System.Data;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// A class representing all properties of the Add New Box
	/// </summary>
	public class AddNewBox : SpecialBoxBase
	{
		/// <summary>
		/// The default server-side prompt
		/// </summary>
		internal const string promptDefault = "Add...";

		private GridItemStyle buttonStyle = null;
		private GridItemStyle buttonStyleMerged = null;


		#region Constructors

		/// <summary>
		/// The constructor for AddNewBox, establishes automatic localization.
		/// </summary>
		public AddNewBox()
		{
			string localized = SR.GetString( "IV_AddNewBox_P_Prompt" );
			if ( (localized) != (AddNewBox.promptDefault) )
				this.Prompt = localized;
		}

		#endregion //Constructors


		#region Prompt

		/// <summary>
		/// Gets or sets the Prompt of the <b>AddNewBox</b>
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_Prompt")]
		[NotifyParentProperty(true)]
		[DefaultValue(AddNewBox.promptDefault)]
		[LocalizableAttribute(true)]
		public string Prompt
		{
			get
			{
				object oval = this.ViewState["Prompt"];
				return (oval != null) ? (string)oval : AddNewBox.promptDefault;
			}
			set
			{
				this.ViewState["Prompt"] = value;
			}
		}

		#endregion //Prompt


		#region Location

		/// <summary>
		/// Gets or sets a value that indicates whether the Add New row is placed on Top or Bottom
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_Location")]
		[NotifyParentProperty(true)]
		[DefaultValue(BoxLocation.Bottom)]
		public BoxLocation Location
		{
			get
			{
				object oval = this.ViewState["Location"];
				return (oval != null) ? (BoxLocation)oval : BoxLocation.Bottom;
			}
			set
			{
				this.ViewState["Location"] = value;
			}
		}

		#endregion // Location


		#region ButtonStyle

		/// <summary>
		/// When rendering links (i.e., ButtonType = ButtonType.LinkButton), the <c>ButtonStyle</c> property dictates
		/// how the LinkButton will be rendered.
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_ButtonStyle")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.WebUI.Design.StyleEditor, " + AssemblyRef.Design, typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GridItemStyle ButtonStyle
		{
			get
			{
				if (null == this.buttonStyle)
				{
					this.buttonStyle = new GridItemStyle(this.IsTrackingViewState);
				}
				return this.buttonStyle;
			}
			set
			{
				this.buttonStyle = value;
			}
		}



		/// <summary>
		/// returns the ButtonStyle merged with the lo's HeaderStyle. the
		/// original ButtonStyle property is untouched. 
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal GridItemStyle ButtonStyleMerged
		{
			get
			{

				if (this.buttonStyleMerged == null)
				{
					this.buttonStyleMerged = new GridItemStyle();
					if (HasButtonStyle)
						this.buttonStyleMerged.CopyFrom(ButtonStyle);

					if (this.lo.MergeStyles)
					{
						this.buttonStyleMerged.MergeWith(this.lo.HeaderStyleMerged);

					}
				}
				return this.buttonStyleMerged;
			}
			set
			{
				this.buttonStyleMerged = value;
			}
		}


		/// <summary>
		/// Returns true if the ButtonStyle property has been set for this AddNewBox.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasButtonStyle
		{
			get
			{
				return (null != this.buttonStyle);
			}
		}
		#endregion // ButtonStyle

		#region Hidden

		/// <summary>
		/// Gets or sets a value that indicates whether the Add New row is hidden or visible
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_Hidden")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool Hidden
		{
			get
			{
				object oval = this.ViewState["Hidden"];
				return (oval == null) || (bool)oval;
			}
			set
			{
				if ((this.lo == null || this.lo.ReadOnly == ReadOnly.NotSet)
					|| this.lo == null
					|| value == true)
				{
					this.ViewState["Hidden"] = value;
					
				}
			}
		}

		#endregion //Hidden
		


		#region View

		/// <summary>
		/// User-settable property to indicate what affordances to display for the <see cref="UltraWebGrid.AddNewBox"/>. 
		/// This is useful if you wish to utilize the Add New Box only for prompting  of addition of new rows.  The 
		/// AddNewBox may also be easily hidden via the <see cref="UltraWebGrid.AddNewBox"/>.<see cref="UltraWebGrid.AddNewBox.Hidden"/> property.
		/// </summary>	
		[LocalizedDescription("LD_AddNewBox_P_View")]
		[NotifyParentProperty(true)]
		[DefaultValue(AddNewBoxView.Full)]
		public AddNewBoxView View
		{
			get
			{
				object oval = this.ViewState["View"];
				return (oval != null) ? (AddNewBoxView)oval : AddNewBoxView.Full;
			}
			set
			{
				
				this.ViewState["View"] = value; 
			}
		}


#endregion // View
				
		/// <summary>
		/// Resets the AddNewBox to its initial state by calling <see cref="SpecialBoxBase.Reset"/>.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			//	The SpecialBoxBase.Reset calls GridItemBase.Reset which doesn't know
			//	how to reset this ButtonStyle. Instead, this class has to reset it.
			this.buttonStyle = null;
		}

		#region CopyFrom

		/// <summary>
		/// Copies the properties of another AddNewBox <c>SpecialBoxBase</c> instance (passed in) into this instance.
		/// </summary>
		/// <param name="passin">The <c>AddNewBox</c> instance (<see cref="SpecialBoxBase"/>) to copy from.</param>
		/// <returns>The newly copied AddNewBox</returns>
		public override SpecialBoxBase CopyFrom(SpecialBoxBase passin)
		{
			if (!(passin is AddNewBox))
				return null;

			if (passin == this)
				return this;

			AddNewBox passClone = ((AddNewBox)(passin));

			base.CopyFrom(passin);

			// first, reset the existing one
			//
			if (this.HasButtonStyle)
				this.ButtonStyle.Reset();

			// now, if it has a button style, copy it
			//
			if (passClone.HasButtonStyle)
				this.ButtonStyle.CopyFrom(passClone.ButtonStyle);

			this.View = passClone.View;
			this.Hidden = passClone.Hidden;
			this.Prompt = passClone.Prompt;
			this.Location = passClone.Location;
			
			return this;
		}

		#endregion

		#region ToString

		/// <summary>
		/// Converts this instance of AddNewBox to its string equivalent.
		/// </summary>
		/// <returns>A <c>String</c> representing this instance of an AddNewBox.</returns>
		public override string ToString()
		{
			return "";
		}

		#endregion

		#region ViewState Tracking/Management

		/// <summary>
		/// Called to start tracking view state. Marks the view state of itself and all members within its collections as dirty.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public override void TrackViewState()
		{
			base.TrackViewState();

			if (this.HasButtonStyle)
				((IStateManager)this.ButtonStyle).TrackViewState();
		}

		/// <summary>
		/// Takes the view state saved from SaveViewState and populates the values to this instance.
		/// </summary>
		/// <param name="savedState">The saved viewstate from SaveViewState</param>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public override void LoadViewState(object savedState)
		{
			object[] aState = null;
			object baseState = null;

			if(savedState != null)
			{
				aState = (object[])savedState;

				if(aState.Length != 2)
					throw new ArgumentException("Invalid ViewState");

				baseState = aState[0];
			}

			base.LoadViewState(baseState);

			if(aState != null && aState[1] != null)
				((IStateManager)this.ButtonStyle).LoadViewState(aState[1]);
		}

		/// <summary>
		/// Save view state to be stored in the TrackingViewState object, ctlViewState.
		/// </summary>
		/// <returns>Returns a reference to the dirty viewstate we are tracking.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public override object SaveViewState()
		{
			object[] aState=null;
			object baseState = null, buttonStyleState = null;

			baseState = base.SaveViewState();

			if (this.HasButtonStyle)
				buttonStyleState = ((IStateManager)this.ButtonStyle).SaveViewState();				

			if (baseState != null || buttonStyleState != null)
			{
				aState = new object[2];
				aState[0] = baseState;
				aState[1] = buttonStyleState;
			}
				
			return aState;
		}

		/// <summary>
		/// Whether changes have been made to various properties of the AddNewBox
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool HasChanges
		{
			get
			{ 
				return base.HasChanges || 
						 this.HasButtonStyle && this.ButtonStyle.HasChanges;
			}
		}

		/// <summary>
		/// Creates a backup for the undo manager
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CreateBackup()
		{
			base.CreateBackup();

			if ( this.HasButtonStyle )
				this.ButtonStyle.CreateBackup();
			
		}

		/// <summary>
		/// Commits the changes using the undo manager
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Commit()
		{
			base.Commit();

			if ( this.HasButtonStyle )
				this.ButtonStyle.Commit();
		}

		/// <summary>
		/// Rollsback the changes using the undo manager
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Rollback()
		{
			base.Rollback();

			if ( this.HasButtonStyle )
				this.ButtonStyle.Rollback();
		}
				
		#endregion //ViewState Tracking/Management


	}

}
