// Stand-in for the GeneXus runtime: namespaces that the application imports and never uses.
namespace GeneXus.Cache { }
namespace GeneXus.Web { }
namespace GeneXus.Security { }
namespace GeneXus.Services { }
namespace GeneXus.Reorg { }
namespace GeneXus.XML { }
namespace GeneXus.Web.Security { }
