// Stand-in for IIS: hosts the ASP.NET application of a folder and serves it over HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

public class WebHost : MarshalByRefObject
{
	public static void Main( String[] args )
	{
		WebHost host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", Path.GetFullPath(args[0]));
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(args[1]);
		listener.Start();
		Console.WriteLine("Serving " + args[0] + " on " + args[1]);
		while ( true )
		{
			HttpListenerContext http = listener.GetContext();
			try
			{
				HttpListenerRequest request = http.Request;
				MemoryStream body = new MemoryStream();
				request.InputStream.CopyTo(body);
				Exchange exchange = new Exchange { Verb = request.HttpMethod, Path = request.Url.AbsolutePath, Query = request.Url.Query.TrimStart('?'), Body = body.ToArray() };
				foreach ( String name in request.Headers.AllKeys )
				{
					exchange.RequestHeaders.Add(new String[] {name, request.Headers[name]});
				}
				exchange = host.Serve(exchange);
				http.Response.StatusCode = exchange.Status;
				foreach ( String[] header in exchange.ResponseHeaders )
				{
					if ( header[0] == "Content-Type" )
					{
						http.Response.ContentType = header[1];
					}
					else if ( header[0] != "Content-Length" && header[0] != "Transfer-Encoding" )
					{
						http.Response.Headers.Add(header[0], header[1]);
					}
				}
				http.Response.OutputStream.Write(exchange.Output, 0, exchange.Output.Length);
				http.Response.Close();
			}
			catch ( Exception ex )
			{
				Console.Error.WriteLine(ex);
				http.Response.Abort();
			}
		}
	}

	public Exchange Serve( Exchange exchange )
	{
		WorkerRequest worker = new WorkerRequest(exchange);
		HttpRuntime.ProcessRequest(worker);
		worker.Done.WaitOne();
		return exchange;
	}
}

[Serializable]
public class Exchange
{
	public String Verb ;
	public String Path ;
	public String Query ;
	public byte[] Body ;
	public List<String[]> RequestHeaders = new List<String[]>();
	public int Status = 200;
	public List<String[]> ResponseHeaders = new List<String[]>();
	public byte[] Output ;
}

public class WorkerRequest : SimpleWorkerRequest
{
	public WorkerRequest( Exchange exchange ) : base(exchange.Path.TrimStart('/'), exchange.Query, TextWriter.Null)
	{
		this.exchange = exchange;
	}

	public readonly ManualResetEvent Done = new ManualResetEvent(false);

	public override String GetHttpVerbName( )
	{
		return exchange.Verb;
	}

	public override String GetKnownRequestHeader( int index )
	{
		return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
	}

	public override String GetUnknownRequestHeader( String name )
	{
		String[] header = exchange.RequestHeaders.Find(h => String.Equals(h[0], name, StringComparison.OrdinalIgnoreCase));
		return (header == null) ? null : header[1];
	}

	public override String[][] GetUnknownRequestHeaders( )
	{
		return exchange.RequestHeaders.FindAll(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
	}

	public override byte[] GetPreloadedEntityBody( )
	{
		return exchange.Body;
	}

	public override bool IsEntireEntityBodyIsPreloaded( )
	{
		return true;
	}

	public override void SendStatus( int statusCode, String statusDescription )
	{
		exchange.Status = statusCode;
	}

	public override void SendKnownResponseHeader( int index, String value )
	{
		SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
	}

	public override void SendUnknownResponseHeader( String name, String value )
	{
		exchange.ResponseHeaders.Add(new String[] {name, value});
	}

	public override void SendResponseFromMemory( byte[] data, int length )
	{
		output.Write(data, 0, length);
	}

	public override void EndOfRequest( )
	{
		exchange.Output = output.ToArray();
		Done.Set();
	}

	private Exchange exchange ;
	private MemoryStream output = new MemoryStream();
}
