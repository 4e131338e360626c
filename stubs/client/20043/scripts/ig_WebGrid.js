// Stand-in for ig_WebGrid.js, the main file of the maker's client script library for UltraWebGrid (not in this
// repository). It defines only the functions that the grid's markup and startup script call, so that a page loads
// without script errors. Those that send a command to the server post it with ASP.NET's __doPostBack in the forms that
// UltraWebGrid.RaisePostBackEvent reads (Page:n, Fix:b:c) or as StateChanges in the grid's hidden field (header sorts,
// expanding); all the others do nothing.

var igtbl_changes = {};

// The UniqueID that __doPostBack needs, from the grid's name gn (its id with $ : _ turned into x): the string of the
// GridProps array or of a postback link on the page that gives gn; else gn itself.
function igtbl_uniqueId(gn)
{
	var p = window["igtbl_" + gn + "_GridProps"] || [], a = document.links, m, i;
	for (i = 0; i < p.length; i++)
		if (typeof p[i] == "string" && p[i].replace(/[$:_]/g, "x") == gn)
			return p[i];
	for (i = 0; i < a.length; i++)
		if ((m = /doPostBack\('([^']+)'/.exec(a[i].getAttribute("href"))) && m[1].replace(/[$:_]/g, "x") == gn)
			return m[1];
	return gn;
}

function igtbl_doPostBack(uniqueId, arg)
{
	__doPostBack(uniqueId, arg);
}

function igtbl_post(gn, arg)
{
	igtbl_doPostBack(igtbl_uniqueId(gn), arg);
}

// Appends a StateChange to the grid's hidden field, in the form LoadPostData reads (values percent-encoded twice,
// a literal + as %2b-, an empty value as %01).
function igtbl_recordChange(gn, type, level, value)
{
	igtbl_changes[gn] = (igtbl_changes[gn] || "") + "<StateChange Type=\"" + type + "\"" +
		(level != null ? " Level=\"" + level + "\"" : "") +
		(value != null ? " Value=\"" + escape(value === "" ? "\x01" : value).replace(/\+/g, "%2b-") + "\"" : "") + "></StateChange>";
	document.getElementsByName(gn)[0].value = escape("<DisplayLayout><StateChanges>" + igtbl_changes[gn] + "</StateChanges></DisplayLayout>");
}

function igtbl_initGrid(gn)
{
	return { Id: gn, UniqueID: igtbl_uniqueId(gn), recordChange: function(type, obj, value) { igtbl_recordChange(gn, type, obj == null ? null : obj.Level, value); } };
}

// Expand image of a row (<gn>r_<n>, its page-relative path in its level attribute) or group-by row (<gn>sgr_<level>):
// an ExpandedRows state change for that level, CollapsedRows when its hidden row <gn>rh_<level> shows, then a postback.
function igtbl_toggleRow(gn, rowId)
{
	var r = document.getElementById(rowId), level = r && r.getAttribute("level");
	level = level || rowId.substr(gn.length).replace(/^[a-z]+_/, "");
	var h = document.getElementById(gn + "rh_" + level);
	igtbl_recordChange(gn, h && h.style.display != "none" ? "CollapsedRows" : "ExpandedRows", level);
	igtbl_post(gn, "");
}

// Header click: a SortedColumns state change for <band>_<column>, "removeExisting:indicator": replacing
// the sort unless Shift adds to a multi-column sort, descending when the header shows the ascending image, else
// ascending; then a postback. Nothing when the band's HeaderClickAction is Select or its sorting is off (Bands[b][22],
// [4]; grid defaults GridProps[16], [5]).
function igtbl_headerClickUp(evt, gn)
{
	var e = evt.target || evt.srcElement, m = null, re = new RegExp("^" + gn + "c_(\\d+)_(\\d+)$");
	for (; e && e.id != null && !(m = re.exec(e.id)); e = e.parentNode);
	if (!m)
		return;
	var b = (window["igtbl_" + gn + "_Bands"] || [])[m[1]] || [], p = window["igtbl_" + gn + "_GridProps"] || [];
	var action = b[22] || p[16], sorting = b[4] || p[5], imgs = e.getElementsByTagName("img"), desc = false, i;
	if (action == 1 || sorting == 2)
		return;
	for (i = 0; i < imgs.length; i++)
		if (imgs[i].getAttribute("imgType") == "sort")
			desc = imgs[i].src.indexOf("ig_tblSortAsc.gif") >= 0;
	igtbl_recordChange(gn, "SortedColumns", m[1] + "_" + m[2], (action == 2 || !evt.shiftKey) + ":" + (desc ? 2 : 1));
	igtbl_post(gn, "");
}

function igtbl_pageGrid(gn, page)
{
	igtbl_post(gn, "Page:" + page);
}

// Pin image of a fixed-header column (inside the header cell <gn>c_<band>_<column>): Fix:b:c or Unfix:b:c.
function igtbl_fixedClick(evt)
{
	var img = evt.target || evt.srcElement, e = img, m = null;
	for (; e && e.id != null && !m; e = e.parentNode)
		m = /^(.+)c_(\d+)_(\d+)$/.exec(e.id);
	if (!m)
		return;
	var on = (window["igtbl_" + m[1] + "_GridProps"] || [])[55];
	igtbl_post(m[1], (on && img.src.indexOf(on) >= 0 ? "Unfix:" : "Fix:") + m[2] + ":" + m[3]);
}

function igtbl_cancelEvent(evt)
{
	if (evt.stopPropagation)
		evt.stopPropagation();
	evt.cancelBubble = true;
	return false;
}

function igtbl_nothing() { }

var igtbl_activate = igtbl_nothing, igtbl_blur = igtbl_nothing, igtbl_onResize = igtbl_nothing,
	igtbl_tableMouseMove = igtbl_nothing, igtbl_tableMouseUp = igtbl_nothing, igtbl_onScroll = igtbl_nothing,
	igtbl_onScrollFixed = igtbl_nothing, igtbl_onResizeFixed = igtbl_nothing, igtbl_onKeyDown = igtbl_nothing,
	igtbl_onKeyUp = igtbl_nothing, igtbl_dropDownListKeyDown = igtbl_nothing, igtbl_dropDownListFocusOut = igtbl_nothing,
	igtbl_dropDownChange = igtbl_nothing, igtbl_editBoxKeyDown = igtbl_nothing, igtbl_editBoxKeyUp = igtbl_nothing,
	igtbl_editBoxFocusOut = igtbl_nothing, igtbl_editBoxMLKeyDown = igtbl_nothing, igtbl_editBoxMLKeyUp = igtbl_nothing,
	igtbl_editBoxMLFocusOut = igtbl_nothing, igtbl_colButtonClick = igtbl_nothing, igtbl_colButtonMouseOut = igtbl_nothing,
	igtbl_colButtonEvent = igtbl_nothing, igtbl_selectStart = igtbl_nothing, igtbl_cellClickDown = igtbl_nothing,
	igtbl_cellClickUp = igtbl_nothing, igtbl_cellContextMenu = igtbl_nothing, igtbl_cellMouseMove = igtbl_nothing,
	igtbl_cellMouseOver = igtbl_nothing, igtbl_cellMouseOut = igtbl_nothing, igtbl_cellDblClick = igtbl_nothing,
	igtbl_mouseWheel = igtbl_nothing, igtbl_headerClickDown = igtbl_nothing, igtbl_headerMouseOut = igtbl_nothing,
	igtbl_headerMouseMove = igtbl_nothing, igtbl_headerMouseOver = igtbl_nothing, igtbl_headerContextMenu = igtbl_nothing,
	igtbl_chkBoxChange = igtbl_nothing, igtbl_addNewClickDown = igtbl_nothing, igtbl_addNewClickUp = igtbl_nothing,
	igtbl_addNewMouseOut = igtbl_nothing;
