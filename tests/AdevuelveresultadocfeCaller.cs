using System;
using System.Web;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Programs;

public class AdevuelveresultadocfeCaller : IHttpHandler
{
	public void ProcessRequest( HttpContext httpContext )
	{
		IGxContext context = new GxContext();
		DataStoreUtil.LoadDataStores( context);
		new adevuelveresultadocfe(context ).execute() ;
		new adevuelveresultadocfe(context ).executeSubmit() ;
		context.CloseConnections();
	}

	public bool IsReusable
	{
		get
		{
			return false;
		}
	}
}
