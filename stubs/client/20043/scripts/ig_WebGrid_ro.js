// Stand-in for ig_WebGrid_ro.js, the read-only grid's file of the maker's client script library for UltraWebGrid
// (not in this repository).
// It defines only the igtblro_* functions that a read-only grid's markup calls (igtblro_initGrid is written into the
// page), and the igtbl_* ones that markup shares with the full grid. The expand image and the header click post
// Toggle:_<level> and Sort:<band>_<column> with ASP.NET's __doPostBack; all the others do nothing.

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

function igtblro_toggleRow(gn, rowId, expandImg, collapseImg)
{
	igtbl_post(gn, "Toggle:" + rowId.substr(gn.length).replace(/^[a-z]+/, ""));
}

// Header cell <gn>c_<band>_<column>; the markup passes the grid's UniqueID.
function igtblro_headerClickUp(evt, uniqueId)
{
	var e = evt.target || evt.srcElement, m = null;
	for (; e && e.id != null && !m; e = e.parentNode)
		m = /^(.+)c_(\d+)_(\d+)$/.exec(e.id);
	if (m)
		igtbl_doPostBack(uniqueId, "Sort:" + m[2] + "_" + m[3]);
}

function igtbl_toggleRow(gn, rowId)
{
	igtbl_post(gn, "Toggle:" + rowId.substr(gn.length).replace(/^[a-z]+/, ""));
}

function igtbl_pageGrid(gn, page)
{
	igtbl_post(gn, "Page:" + page);
}

function igtbl_cancelEvent(evt)
{
	if (evt.stopPropagation)
		evt.stopPropagation();
	evt.cancelBubble = true;
	return false;
}

function igtblro_nothing() { }

var igtblro_tableMouseMove = igtblro_nothing, igtblro_tableMouseUp = igtblro_nothing, igtblro_onScrollResize = igtblro_nothing,
	igtblro_headerClickDown = igtblro_nothing, igtblro_headerMouseMove = igtblro_nothing;
