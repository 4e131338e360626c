// Stand-in for ig_WebGrid_xml.js, the grid's XmlHTTP loading, a file of the maker's client script library (not in this repository).
// Empty on purpose: the functions the grid's markup calls are defined in ig_WebGrid.js (the read-only ones in
// ig_WebGrid_ro.js, the down-level ones in ig_WebGrid_dl.js).
