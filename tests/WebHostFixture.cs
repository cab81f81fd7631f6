using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Mono.Data.Sqlite;

public class WebHostFixture : IDisposable
{
	public WebHostFixture( )
	{
		String repo = AppDomain.CurrentDomain.BaseDirectory;
		while ( ! File.Exists(Path.Combine(repo, "db", "schema.sql")) )
		{
			repo = Path.GetDirectoryName(repo.TrimEnd('/'));
		}
		Root = Path.Combine(Path.GetTempPath(), "cfe-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(Root, "bin"));
		Directory.CreateDirectory(Path.Combine(Root, "App_Data"));
		File.WriteAllText(Path.Combine(Root, "web.config"), File.ReadAllText(Path.Combine(repo, "web", "web.config")).Replace("<httpHandlers>", "<httpHandlers><add verb=\"*\" path=\"caller.aspx\" type=\"AdevuelveresultadocfeCaller, Tests\" />"));
		File.Copy(typeof(AdevuelveresultadocfeCaller).Assembly.Location, Path.Combine(Root, "bin", "Tests.dll"));
		foreach ( String file in Directory.GetFiles(Path.Combine(repo, "web", "bin")) )
		{
			File.Copy(file, Path.Combine(Root, "bin", Path.GetFileName(file)));
		}
		Execute(File.ReadAllText(Path.Combine(repo, "db", "schema.sql")));
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "WebHost.exe") + "\" \"" + Root + "\" " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
		host.StandardOutput.ReadLine();
	}

	public String Root { get; private set; }
	public String Url { get; private set; }

	public void Execute( String sql )
	{
		using ( SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "App_Data", "cfe.db")) )
		{
			connection.Open();
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			command.ExecuteNonQuery();
		}
	}

	public XElement Post( String body, WebClient client, String page = "adevuelveresultadocfe.aspx" )
	{
		return XElement.Parse(client.UploadString(Url + page, body));
	}

	public void Dispose( )
	{
		host.Kill();
		host.WaitForExit();
		Directory.Delete(Root, true);
	}

	private Process host ;
}
