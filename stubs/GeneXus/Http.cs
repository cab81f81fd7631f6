// Stand-in for the GeneXus runtime: the request's body and the response (GeneXus.Http.Server).
using System;
using System.IO;
using System.Web;
using GeneXus.Application;
namespace GeneXus.Http.Server
{
	public class GxHttpRequest
	{
		public GxHttpRequest( IGxContext context )
		{
			this.context = context;
		}

		public override String ToString( )
		{
			if ( context.HttpContext == null )
			{
				return context.SubmitBody;
			}
			HttpRequest request = context.HttpContext.Request;
			request.InputStream.Position = 0;
			return new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
		}

		private IGxContext context ;
	}

	public class GxHttpResponse
	{
		public GxHttpResponse( IGxContext context )
		{
			this.context = context;
		}

		public void AddString( String s )
		{
			if ( context.HttpContext != null )
			{
				context.HttpContext.Response.Write(s);
			}
		}

		private IGxContext context ;
	}
}
