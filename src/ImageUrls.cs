/*
 * Holds the image URLs the grid uses for its row, grouping, sorting, header and blank images,
 * keeping each override in a lazily created StateBag so it round-trips through view state. Each
 * image property reads its own key from that bag and falls back to a built-in file name when the
 * key is unset. Each setter changes backslashes to forward slashes and, when the owning grid is
 * sited in design mode, notifies the designer through the grid. The matching internal Resolved
 * properties pass the stored value and its default to LocalImgPath, which turns it into a client
 * URL using ImageDirectory. The IStateManager members delegate to the bag and remember the
 * tracking flag, so a bag created later starts tracking as well.
 */
namespace Infragistics.WebUI.UltraWebGrid
{
    using System;
	using System.ComponentModel;
    using System.Web.UI;
    using Shared.Util;
    using System.Text;

    /// <summary>
    /// It is simple class contains urls for the included images.
    /// </summary>
	public class ImageUrls : IStateManager
	{
		#region Images filenames constants

		/// <summary>
		/// This directory is returned whenever ImageDirectory has not been set. It is also the
		/// property's DefaultValue, so the designer treats this path as unchanged and does not
		/// serialize it.
		/// </summary>
		internal const string imageDirectoryDefault = "/ig_common/Images/";
		internal const string IMG_blankImage		= "ig_tblBlank.gif";
		internal const string IMG_fixedHeaderOffImage = "ig_tblFixedOff.gif";
		internal const string IMG_fixedHeaderOnImage		= "ig_tblFixedOn.gif";
		internal const string IMG_groupByImage		= "ig_tblGroupBy.gif";
		internal const string IMG_collapseImage		= "ig_tblMinus.gif";
		internal const string IMG_newRowImage		= "ig_tblNewrow.gif";
		internal const string IMG_groupDownArrow		= "ig_tblPimgDn.gif";
		internal const string IMG_groupUpArrow		= "ig_tblPimgUp.gif";
		internal const string IMG_expandImage		= "ig_tblPlus.gif";
		internal const string IMG_sortAscending		= "ig_tblSortAsc.gif";
		internal const string IMG_sortDescending		= "ig_tblSortDesc.gif";
		internal const string IMG_currentRowImage    = "ig_tblTri.gif";
		internal const string IMG_currentEditRowImage    = "ig_tblTriEdit.gif";
		internal const string IMG_unGroupByImage		= "ig_tblUnGroupBy.gif";
	
		
		/// <summary>
		/// These are the fallback file names: getters return them when view state holds no value,
		/// they are passed to LocalImgPath as defaults, and they serve as each property's
		/// DefaultValue. The blank image serves BlankImage, RowLabelBlankImage and GridCornerImage
		/// alike.
		/// </summary>
		internal const string blankImageDefault		= "ig_tblBlank.gif";
		internal const string fixedHeaderOffImageDefault = "ig_tblFixedOff.gif";
		internal const string fixedHeaderOnImageDefault		= "ig_tblFixedOn.gif";
		internal const string groupByImageDefault		= "ig_tblGroupBy.gif";
		internal const string collapseImageDefault		= "ig_tblMinus.gif";
		internal const string newRowImageDefault		= "ig_tblNewrow.gif";
		internal const string groupDownArrowDefault		= "ig_tblPimgDn.gif";
		internal const string groupUpArrowDefault		= "ig_tblPimgUp.gif";
		internal const string expandImageDefault		= "ig_tblPlus.gif";
		internal const string sortAscendingDefault		= "ig_tblSortAsc.gif";
		internal const string sortDescendingDefault		= "ig_tblSortDesc.gif";
		internal const string currentRowImageDefault    = "ig_tblTri.gif";
		internal const string currentEditRowImageDefault    = "ig_tblTriEdit.gif";
		internal const string unGroupByImageDefault		= "ig_tblUnGroupBy.gif";


		#endregion


		#region Instance variables

		/// <summary>
		/// IStateManager.IsTrackingViewState variable
		/// </summary>
        private bool _isTrackingViewState;

		/// <summary>
		/// IStateManager.ViewState variable
		/// </summary>
		private StateBag _viewState;

		#endregion

		#region Internal Instance Variables

		/// <summary>
		/// This is the owning grid and may be null. Setters check it before raising design-time
		/// change notifications, and LocalImgPath passes it to the ClientScript resolvers.
		/// </summary>
		internal UltraWebGrid	grid = null;

		#endregion

		/// <summary>
		/// ImageUrls constructor (default)
		/// </summary>
		public ImageUrls()
		{		
		
		}

		/// <summary>
		/// Overrides the default ToString() method to display helpful information to the user.
		/// </summary>
		/// <returns>A helpful string.</returns>
		public override string ToString()
		{
			// This returns an empty string regardless of which images are set.
			return "";
		}

        /// <summary>
        /// Gets/sets a value that represents the relative or fully qualified path to the directory in which the Grid generally expects images to be located. This is used when setting image locations on any ImageUrls subobjects - if the URL is not fully qualified, the value specified here will be used to build the actual URL. The default is '/ig_common/Images/'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_ImageDirectory")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.imageDirectoryDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageDirectory 
        {
            get
            {
                Object oImgDir = ViewState["ImageDirectory"];
				// A stored value, including an empty string, is returned as is. Only a missing key
				// yields the default directory.
				if( oImgDir != null ) return (string)oImgDir;
				else return ImageUrls.imageDirectoryDefault;
            }
            set
            {
				string val = value;
				// A null assignment is ignored, so the previous directory (or the default) stays
				// in effect.
				if (val == null) return;

				// Backslashes become forward slashes so Windows-style paths work as URL segments;
				// for example, "images\grid" becomes "images/grid".
				val = val.Replace('\\', '/');
				// A trailing slash is appended so file names can be concatenated directly:
				// "images/grid" becomes "images/grid/". An empty string skips this step and is
				// stored empty.
				if (val != null && val.Length > 0 && !val.EndsWith("/"))
				{
                    val = GridRendererBase.concat(new StringBuilder(), val, "/");
				}

                // Storing an empty string differs from leaving the value unset, because the getter
                // then returns "" rather than the default directory.
                ViewState["ImageDirectory"] = val;
                // The designer is notified only when the grid has a site in design mode. At run
                // time the value is simply stored.
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{	
					RaiseComponentChanged();
				}
            }
        }
        
        /// <summary>
        /// Gets or sets the object's CollapseImage. The default is 'ig_tblMinus.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_CollapseImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.collapseImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CollapseImage 
        {
            get
            {
                // Unset keys fall back to the default file name. A value stored by the setter,
                // even an empty string, is returned unchanged and left for LocalImgPath to
                // interpret.
                Object oCollapseImage = ViewState["CollapseImage"];
				if( oCollapseImage != null ) return (string)oCollapseImage;
				else return ImageUrls.collapseImageDefault;
            }
            set
            {
				string val = value;
				// Slashes are normalized so LocalImgPath can classify the value by its prefix; for
				// example, "..\img\minus.gif" is stored as "../img/minus.gif" and later resolved
				// as a relative URL.
				val = val.Replace('\\', '/');
                ViewState["CollapseImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		/// <summary>
		/// This turns a stored image value into a client URL, checking three cases in order. Values
		/// starting with "/", "./", "../" or "~" are resolved through ClientScript.ResolveUrl with
		/// the grid. Values containing "://" after the first character are returned unchanged.
		/// Anything else, including null or empty (which is replaced by defImg), is treated as a
		/// bare file name and appended to the resolved ImageDirectory.
		/// </summary>
		private string LocalImgPath(string img, string defImg)
		{
			if (img != null) 
			{
                // For example, "~/img/plus.gif" and "/img/plus.gif" take this branch, while
                // "img/plus.gif" does not and is joined to the image directory instead.
                if (img.StartsWith("/") || img.StartsWith("./") || img.StartsWith("../") || img.StartsWith("~"))
				{	
					return ClientScript.ResolveUrl(img, grid);
				}
				if (img.IndexOf("://") > 0)
				{
					return img;
				}
			}

			// Empty or null values fall back to the default file name. For example, with the
			// default directory, an empty CollapseImage becomes the resolved "/ig_common/Images/"
			// followed by "ig_tblMinus.gif".
			if (img == null || img == "") img = defImg;
			if (ImageDirectory == null) ImageDirectory = "";
			// The directory is resolved through ClientScript with the grid, and the file name is
			// appended by plain concatenation, which relies on the trailing slash the
			// ImageDirectory setter adds.
			return ClientScript.ResolveImageDirectory(ImageDirectory, grid) + img;
		}

		internal string CollapseImageResolved
		{
			get
			{
				// Each Resolved property pairs a stored value with the same default its getter
				// falls back to, so an unset or empty value resolves to the built-in image inside
				// ImageDirectory.
				return LocalImgPath(CollapseImage, collapseImageDefault);
			}
		}


        /// <summary>
        /// Gets or sets the object's ExpandImage. The default is 'ig_tblPlus.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_ExpandImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.expandImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ExpandImage 
        {
            get
            {
                Object oExpandImage = ViewState["ExpandImage"];
				if( oExpandImage != null ) return (string)oExpandImage;
				else return ImageUrls.expandImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["ExpandImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string ExpandImageResolved
		{
			get
			{
				// The stored ExpandImage is left unchanged, and the URL is recomputed on every
				// read from the current ImageDirectory, so changing the directory later affects
				// all bare file names.
				return LocalImgPath(ExpandImage, expandImageDefault);
			}
		}

		
		
        /// <summary>
        /// Gets or sets the object's CurrentRowImage. The default is 'ig_tblTri.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_CurrentRowImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.currentRowImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CurrentRowImage 
        {
            get
            {
                Object oCurrentRowImage = ViewState["CurrentRowImage"];
				if( oCurrentRowImage != null ) return (string)oCurrentRowImage;
				else return ImageUrls.currentRowImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["CurrentRowImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string CurrentRowImageResolved
		{
			get
			{
				return LocalImgPath(CurrentRowImage, currentRowImageDefault);
			}
		}
		
		/// <summary>
        /// Gets or sets the object's CurrentEditRowImage. The default is 'ig_tblTriEdit.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_CurrentEditRowImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.currentEditRowImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CurrentEditRowImage 
        {
            get
            {
                Object oCurrentEditRowImage = ViewState["CurrentEditRowImage"];
				// This uses its own key and default, separate from CurrentRowImage, so the two row
				// indicators can be overridden independently.
				if( oCurrentEditRowImage != null ) return (string)oCurrentEditRowImage;
				else return ImageUrls.currentEditRowImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["CurrentEditRowImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string CurrentEditRowImageResolved
		{
			get
			{
				// This resolves exactly like CurrentRowImageResolved, but an unset value falls
				// back to "ig_tblTriEdit.gif" instead.
				return LocalImgPath(CurrentEditRowImage, currentEditRowImageDefault);
			}
		}

		
		

        /// <summary>
        /// Gets or sets the object's NewRowImage. The default is 'ig_tblNewrow.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_NewRowImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.newRowImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string NewRowImage 
        {
            get
            {
                Object oNewRowImage = ViewState["NewRowImage"];
				if( oNewRowImage != null ) return (string)oNewRowImage;
				else return ImageUrls.newRowImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["NewRowImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string NewRowImageResolved
		{
			get
			{
				// NewRowImage is read through its getter, so an unset value resolves to
				// ImageDirectory followed by "ig_tblNewrow.gif".
				return LocalImgPath(NewRowImage, newRowImageDefault);
			}
		}

		
		

        /// <summary>
        /// Gets or sets the object's GroupByImage. The default is 'ig_tblGroupBy.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_GroupByImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.groupByImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GroupByImage 
        {
            get
            {
                Object oGroupByImage = ViewState["GroupByImage"];
				if( oGroupByImage != null ) return (string)oGroupByImage;
				else return ImageUrls.groupByImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["GroupByImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string GroupByImageResolved
		{
			get
			{
				// A value beginning with "./" is handed to ClientScript.ResolveUrl with the grid
				// rather than joined to ImageDirectory.
				return LocalImgPath(GroupByImage, groupByImageDefault);
			}
		}

		

        /// <summary>
        /// Gets or sets the object's UnGroupByImage. The default is 'ig_tblUnGroupBy.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_UnGroupByImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.unGroupByImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UnGroupByImage 
        {
            get
            {
                Object oUnGroupByImage = ViewState["UnGroupByImage"];
				if( oUnGroupByImage != null ) return (string)oUnGroupByImage;
				else return ImageUrls.unGroupByImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["UnGroupByImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string UnGroupByImageResolved
		{
			get
			{
				// This resolves independently of GroupByImage, so overriding one of the pair
				// leaves the other on its own default.
				return LocalImgPath(UnGroupByImage, unGroupByImageDefault);
			}
		}

        /// <summary>
        /// Gets or sets the object's GroupDownArrow. The default is 'ig_tblPimgDn.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_GroupDownArrow")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.groupDownArrowDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GroupDownArrow 
        {
            get
            {
                Object oGroupDownArrow = ViewState["GroupDownArrow"];
				if( oGroupDownArrow != null ) return (string)oGroupDownArrow;
				else return ImageUrls.groupDownArrowDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["GroupDownArrow"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string GroupDownArrowResolved
		{
			get
			{
				// An absolute URL stored here bypasses ImageDirectory entirely, so this arrow can
				// come from a different location than the other images.
				return LocalImgPath(GroupDownArrow, groupDownArrowDefault);
			}
		}

		
		

        /// <summary>
        /// Gets or sets the object's GroupUpArrow. The default is 'ig_tblPimgUp.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_GroupUpArrow")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.groupUpArrowDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GroupUpArrow 
        {
            get
            {
                Object oGroupUpArrow = ViewState["GroupUpArrow"];
				if( oGroupUpArrow != null ) return (string)oGroupUpArrow;
				else return ImageUrls.groupUpArrowDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["GroupUpArrow"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string GroupUpArrowResolved
		{
			get
			{
				// This mirrors GroupDownArrowResolved with its own key and default, so setting
				// only one arrow leaves the other on the built-in image.
				return LocalImgPath(GroupUpArrow, groupUpArrowDefault);
			}
		}

		

        /// <summary>
        /// Gets or sets the object's SortAscending. The default is 'ig_tblSortAsc.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_SortAscending")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.sortAscendingDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SortAscending 
        {
            get
            {
                Object oSortAscending = ViewState["SortAscending"];
				if( oSortAscending != null ) return (string)oSortAscending;
				else return ImageUrls.sortAscendingDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["SortAscending"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string SortAscendingResolved
		{
			get
			{
				// A value starting with "~" is resolved application-relative by
				// ClientScript.ResolveUrl rather than placed under ImageDirectory.
				return LocalImgPath(SortAscending, sortAscendingDefault);
			}
		}

		
		

        /// <summary>
        /// Gets or sets the object's SortDescending. The default is 'ig_tblSortDesc.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_SortDescending")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.sortDescendingDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SortDescending 
        {
            get
            {
                Object oSortDescending = ViewState["SortDescending"];
				if( oSortDescending != null ) return (string)oSortDescending;
				else return ImageUrls.sortDescendingDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["SortDescending"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string SortDescendingResolved
		{
			get
			{
				// Like SortAscendingResolved, this is resolved on each read, so the result follows
				// the current ImageDirectory unless an absolute or rooted path is stored.
				return LocalImgPath(SortDescending, sortDescendingDefault);
			}
		}

		

        /// <summary>
        /// Gets or sets the object's BlankImage. The default is 'ig_tblBlank.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_BlankImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.blankImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string BlankImage 
        {
            get
            {
                Object oBlankImage = ViewState["BlankImage"];
				if( oBlankImage != null ) return (string)oBlankImage;
				else return ImageUrls.blankImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["BlankImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		
		
		internal string BlankImageResolved
		{
			get
			{
				// An empty stored BlankImage still yields a usable URL, because LocalImgPath swaps
				// in "ig_tblBlank.gif".
				return LocalImgPath(BlankImage, blankImageDefault);
			}
		}

		/// <summary>
        /// Gets or sets the object's RowLabelBlankImage. The default is 'ig_tblBlank.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_RowLabelBlankImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.blankImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string RowLabelBlankImage 
        {
            get
            {
                Object oRowLabelBlankImage = ViewState["RowLabelBlankImage"];
				// This shares blankImageDefault with BlankImage and GridCornerImage but uses its
				// own view-state key, so changing BlankImage does not change this value.
				if( oRowLabelBlankImage != null ) return (string)oRowLabelBlankImage;
				else return ImageUrls.blankImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["RowLabelBlankImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		
		
		internal string RowLabelBlankImageResolved
		{
			get
			{
				// This falls back to the same default file as BlankImageResolved, so both produce
				// the same URL until one of them is overridden.
				return LocalImgPath(RowLabelBlankImage, blankImageDefault);
			}
		}


		/// <summary>
        /// Gets or sets the image to get as the GridCornerImage. The default is 'ig_tblBlank.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_GridCornerImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.blankImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GridCornerImage 
        {
            get
            {
                Object oGridCornerImage = ViewState["GridCornerImage"];
				if( oGridCornerImage != null ) return (string)oGridCornerImage;
				else return ImageUrls.blankImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["GridCornerImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		
		internal string GridCornerImageResolved
		{
			get
			{
				// This is the third property that defaults to the blank image, resolved the same
				// way as the other two.
				return LocalImgPath(GridCornerImage, blankImageDefault);
			}
		}
		
		
		/// <summary>
        /// Gets or sets the object's FixedHeaderOffImage. The default is 'ig_tblFixedOff.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_FixedHeaderOffImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.fixedHeaderOffImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FixedHeaderOffImage 
        {
            get
            {
                Object oFixedHeaderOffImage = ViewState["FixedHeaderOffImage"];
				if( oFixedHeaderOffImage != null ) return (string)oFixedHeaderOffImage;
				else return ImageUrls.fixedHeaderOffImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["FixedHeaderOffImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		
		
		
		internal string FixedHeaderOffImageResolved
		{
			get
			{
				// The off and on header images have separate keys and defaults, and each resolves
				// independently.
				return LocalImgPath(FixedHeaderOffImage, fixedHeaderOffImageDefault);
			}
		}

		/// <summary>
        /// Gets or sets the object's FixedHeaderOnImage. The default is 'ig_tblFixedOn.gif'. 
        /// </summary>
        [LocalizedDescription("LD_ImageUrls_P_FixedHeaderOnImage")]
        [NotifyParentProperty(true), 
            DefaultValue(ImageUrls.fixedHeaderOnImageDefault), 
            Editor(typeof(Infragistics.WebUI.Design.FilePathUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FixedHeaderOnImage 
        {
            get
            {
                Object oFixedHeaderOnImage = ViewState["FixedHeaderOnImage"];
				if( oFixedHeaderOnImage != null ) return (string)oFixedHeaderOnImage;
				else return ImageUrls.fixedHeaderOnImageDefault;
            }
            set
            {
				string val = value;
				val = val.Replace('\\', '/');
                ViewState["FixedHeaderOnImage"] = val;
                if (grid != null && grid.Site != null && grid.Site.DesignMode)
				{
					RaiseComponentChanged();
				}
            }
        }

		internal string FixedHeaderOnImageResolved
		{
			get
			{
				// This resolves like FixedHeaderOffImageResolved but falls back to
				// "ig_tblFixedOn.gif".
				return LocalImgPath(FixedHeaderOnImage, fixedHeaderOnImageDefault);
			}
		}
		

		
		/// <summary>
		/// Informs that design-time users that an object´s property was changed. 
		/// </summary>
		private void RaiseComponentChanged() {
			// This forwards to the grid. It is reached only after the caller has checked that the
			// grid is non-null and sited in design mode.
			grid.RaiseComponentChanged();
		}

	

		/// <summary>
		/// Clears object´s ViewState property.
		/// </summary>
		public void Reset() 
		{
			// Dropping the bag discards every override, so each getter returns its default again.
			// The next ViewState access creates a fresh bag, which starts tracking if
			// TrackViewState was already called.
			_viewState = null;
		}


		/// <summary>
		/// Creates an copy of the current <B>ImageUrls</B> object instance to allow assigning one instance's properties to another.
		/// </summary>
		public ImageUrls Clone()
		{
			// The new instance has no grid, so copying into it raises no designer notifications.
			ImageUrls newObj = new ImageUrls();
			newObj.CopyFrom(this);
			return newObj;
		}
		/// <summary>
		/// Overwrites properties on the current <B>ImageUrls</B> object instance with copied properties from a reference.
		/// </summary>
		public ImageUrls CopyFrom (ImageUrls passin)
		{
			// Copying from itself returns immediately, since reassigning each property would
			// change nothing.
			if (passin == this) return this;
			
			// Values are read through the getters, so unset source properties arrive as their
			// defaults and are stored explicitly here. As a result, the copy persists every image
			// key in its own view state.
			this.CollapseImage = passin.CollapseImage;
			this.ExpandImage = passin.ExpandImage;
			// The ImageDirectory setter re-applies slash normalization, so a copied directory
			// keeps its trailing slash and an empty one stays empty.
			this.ImageDirectory = passin.ImageDirectory;
			this.NewRowImage = passin.NewRowImage;
			this.CurrentRowImage = passin.CurrentRowImage;
			this.CurrentEditRowImage = passin.CurrentEditRowImage;
			this.GroupByImage = passin.GroupByImage;
			this.UnGroupByImage = passin.UnGroupByImage;
			this.GroupDownArrow = passin.GroupDownArrow;
			this.GroupUpArrow = passin.GroupUpArrow;
			this.SortAscending = passin.SortAscending;
			this.SortDescending = passin.SortDescending;
			this.BlankImage = passin.BlankImage;
			this.RowLabelBlankImage = passin.RowLabelBlankImage;
			this.GridCornerImage = passin.GridCornerImage;
			this.FixedHeaderOffImage = passin.FixedHeaderOffImage;
			this.FixedHeaderOnImage = passin.FixedHeaderOnImage;
			
			// The same instance is returned so calls can be chained, as Clone does.
			return this;
		}
		#region IStateManager Members

		/// <summary>
		/// Gets a dictionary of state information that allows you to save and restore the state of a control across multiple requests for the same page.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				// The bag is created on first access, so an object whose properties were never
				// read or set carries no view state.
				if (_viewState == null)
				{
					// Passing false to the StateBag constructor makes key lookups case-sensitive.
					_viewState = new StateBag(false);
					// A bag created after TrackViewState must start tracking at once. Otherwise
					// values set afterwards would not be marked dirty and would be left out of
					// SaveViewState.
					if (_isTrackingViewState)
					{
						((IStateManager) _viewState).TrackViewState();
					}
				}
				return _viewState;
			}
		}


		/// <summary>
		/// Gets a value indicating whether a server control is tracking its view state changes.
		/// </summary>
        bool IStateManager.IsTrackingViewState
		{
			get
			{
				// This reports the remembered flag rather than asking the bag, since the bag may
				// not exist yet.
				return _isTrackingViewState;
			}
		}

		/// <summary>
		/// Loads the previously saved view state of a server control.
		/// </summary>
		/// <param name="savedState">The state object that was returned by the SaveViewState() method that should be reloaded.</param>
        void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager) this.ViewState).LoadViewState(savedState);
		}

		/// <summary>
		/// Saves the current view state of a server control.
		/// </summary>
		/// <returns>The current view state that represents the object's state.</returns>
        object IStateManager.SaveViewState()
		{
			// No bag means no property was accessed since construction or Reset, so there is
			// nothing to save and null is returned.
			if (_viewState != null)
			{
				// The StateBag saves only items changed while tracking, so values set before
				// TrackViewState are not included.
				return ((IStateManager) _viewState).SaveViewState();
			}
			return null;
		}

		/// <summary>
		/// Instructs the server control to track changes to its view state.
		/// </summary>
        void IStateManager.TrackViewState()
		{
			// The flag is kept so a bag created later also tracks. An existing bag is switched to
			// tracking now.
			_isTrackingViewState = true;
			if (_viewState != null)
			{
				((IStateManager) _viewState).TrackViewState();
			}
		}

		#endregion
	}
}
