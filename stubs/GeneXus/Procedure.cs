// Stand-in for the GeneXus runtime: base classes of procedures and web procedures (GeneXus.Procedure).
using System;
using System.Web;
using GeneXus.Application;
namespace GeneXus.Procedure
{
	public class GXProcedure
	{
		public virtual void initialize( )
		{
		}

		public void exitApplication( )
		{
		}

		protected IGxContext context ;
		protected bool IsMain ;
	}

	public abstract class GXWebProcedure : GXProcedure, IHttpHandler
	{
		public abstract void webExecute( );

		public void ProcessRequest( HttpContext httpContext )
		{
			webExecute();
		}

		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		protected String GetNextPar( )
		{
			String[] pars = HttpUtility.UrlDecode(context.HttpContext.Request.Url.Query.TrimStart('?')).Split(',');
			return (nextPar < pars.Length) ? pars[nextPar++] : "";
		}

		private int nextPar ;
	}
}
