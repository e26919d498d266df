using System.Runtime.CompilerServices;

// The scrip help models are internal; the tests of the market views read them.
[assembly: InternalsVisibleTo("CommonFrontEnd.Tests")]
