using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using Xunit;

public class AdevuelveresultadocfeTests : IClassFixture<WebHostFixture>
{
	public AdevuelveresultadocfeTests( WebHostFixture host )
	{
		this.host = host;
		host.Execute("DELETE FROM FEcfcab; DELETE FROM SobreCFE; DELETE FROM Parametros;"
			+ "INSERT INTO FEcfcab (EmpresaId, FEFechaAlta, FECabId, FECabEstadoFactura, FECabTmstFirma, FEIDDocNro, FEIDDocSerie, FECAENA, FECAEFVD, SobreId, FEError, FEQRImage)"
			+ " VALUES (1, '2026-12-01', 100, 'AE', '2026-12-01 10:30:00', 1234, 'A', 90123456789, '2027-12-31', 7, 'sin error', 'App_Data/qr.png'),"
			+ " (1, '2026-12-01', 101, 'AE', NULL, 1, 'A', 0, NULL, 8, '', NULL), (1, '2026-12-01', 102, 'AE', NULL, 1, 'A', 0, NULL, 9, '', NULL);"
			+ "INSERT INTO SobreCFE VALUES (1, 7, '2026-12-02 08:15:00'), (1, 8, NULL);");
	}

	[Fact]
	public void AnswersTheInvoiceOfTheBody( )
	{
		WebClient client = new WebClient();
		XElement answer = host.Post("1-100-01122026-", client);
		Assert.Contains("GX_SESSION_ID=", client.ResponseHeaders["Set-Cookie"]);
		Assert.Equal("FEFacturaIdUnico FEEstadoFactura FEEstadoFacturaEE FECorreoReceptor FECabTmstFirma FEIDDocNro FEIDDocSerie FECAEDnro FECAEHnro FECAENA FECAEFVD FEHash FEQRLink FEQRImage FEAptaResumen FESuperaTope SobreId SobreConsultaFechaHora FENroOrdId SobreEEId FENroOrdIdEE FEFechaAlta FECabId Error ErrorMsg",
			String.Join(" ", answer.Elements().Select(e => e.Name.LocalName)));
		Assert.Equal("AE", (String)answer.Element("FEEstadoFactura"));
		Assert.Equal("2026-12-01T10:30:00", (String)answer.Element("FECabTmstFirma"));
		Assert.Equal("A  ", (String)answer.Element("FEIDDocSerie"));
		Assert.Equal("90123456789", (String)answer.Element("FECAENA"));
		Assert.Equal("2027-12-31", (String)answer.Element("FECAEFVD"));
		Assert.Equal("2026-12-02T08:15:00", (String)answer.Element("SobreConsultaFechaHora"));
		Assert.Equal("2026-12-01", (String)answer.Element("FEFechaAlta"));
		Assert.Equal("100", (String)answer.Element("FECabId"));
		Assert.Equal("0", (String)answer.Element("Error"));
		Assert.Equal("sin error", (String)answer.Element("ErrorMsg"));
		Assert.Contains("ADevuelveResultadoCFE             100 Encontro factura", File.ReadAllText(Path.Combine(host.Root, "debug_x.log")));
	}

	[Fact]
	public void AnswersErrorForABodyThatNamesNoInvoice( )
	{
		foreach ( String body in new String[] {"1-100-02122026-", "2-100-01122026-", "1-100-31022026-", "", "factura"} )
		{
			XElement answer = host.Post(body, new WebClient());
			Assert.Equal("1", (String)answer.Element("Error"));
			Assert.Equal("PF", (String)answer.Element("FEEstadoFactura"));
		}
		Assert.Equal("0", (String)host.Post("1-100-01122026-", new WebClient()).Element("Error"));
	}

	[Fact]
	public void SobreConsultaFechaHoraFallsBackToTheServerTime( )
	{
		DateTime now = DateTime.Now;
		DateTime unset = (DateTime)host.Post("1-101-01122026-", new WebClient()).Element("SobreConsultaFechaHora");
		DateTime missing = (DateTime)host.Post("1-102-01122026-", new WebClient()).Element("SobreConsultaFechaHora");
		Assert.InRange((unset - now).TotalSeconds, 590, 610);
		Assert.InRange((missing - now).TotalSeconds, -10, 10);
	}

	[Fact]
	public void QrImageFollowsTheParameters( )
	{
		File.WriteAllText(Path.Combine(host.Root, "App_Data", "qr.png"), "QR");
		Assert.Equal("App_Data/qr.png", (String)host.Post("1-100-01122026-", new WebClient()).Element("FEQRImage"));
		host.Execute("INSERT INTO Parametros VALUES ('WS_OUT_QR_BASE64', 'S')");
		Assert.Equal("UVI=", (String)host.Post("1-100-01122026-", new WebClient()).Element("FEQRImage"));
		host.Execute("INSERT INTO Parametros VALUES ('WSIGNORARETQRIMAGE', 'S')");
		Assert.Equal("", (String)host.Post("1-100-01122026-", new WebClient()).Element("FEQRImage"));
	}

	[Fact]
	public void AnswersAProgramThatCallsExecuteAndExecuteSubmit( )
	{
		String log = Path.Combine(host.Root, "debug_x.log");
		Func<int> found = () => File.ReadAllLines(log).Count(l => l.EndsWith(" 100 Encontro factura"));
		File.Delete(log);
		Assert.Equal("100", (String)host.Post("1-100-01122026-", new WebClient(), "caller.aspx").Element("FECabId"));
		for ( int i = 0 ; i < 100 && found() < 2 ; i++ )
		{
			Thread.Sleep(100);
		}
		Assert.Equal(2, found());
		Assert.Equal("0", (String)host.Post("1-100-01122026-", new WebClient()).Element("Error"));
	}

	private WebHostFixture host ;
}
