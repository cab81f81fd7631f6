/*
 * Answers a plain HTTP request that carries a company id, a header id and a date, separated by
 * dashes. It finds the matching row in FEcfcab, copies its columns into a
 * SdtDatosExtraComprobante, adds a consultation timestamp taken from SobreCFE, and writes the
 * result to the response as XML. When no row matches, it writes an XML with Error set to 1 and
 * FEEstadoFactura set to "PF". initialize must run before executePrivate, because it creates the
 * one-element buffers and the DataStoreProvider that the cursors fill.
 * adevuelveresultadocfe__default holds the two SQL statements and copies each fetched column into
 * those buffers by index.
 */
using System;
using System.Threading;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
using GeneXus.Web;
using GeneXus.Http.Server;
using GeneXus.Security;
using GeneXus.Services;
using GeneXus.Reorg;
using GeneXus.XML;
using GeneXus.Encryption;
using GeneXus.Web.Security;
namespace GeneXus.Programs
{
	/// <summary>
	/// Runs as a web procedure (webExecute) or in-process (execute, executeSubmit). Every field is
	/// instance state, so one instance should serve one run at a time.
	/// </summary>
	public class adevuelveresultadocfe : GXWebProcedure, System.Web.SessionState.IRequiresSessionState
	{
		/// <summary>
		/// Web entry point. It makes sure a GX_SESSION_ID cookie exists, derives GXKey from it, and
		/// runs executePrivate only while GxWebError is zero. cleanup then closes cursors and, for
		/// a main instance, the connections.
		/// </summary>
		public override void webExecute( )
		{
			context.SetDefaultTheme("Classic");
			initialize();
			// A missing or blank cookie is replaced with the encryption key encrypted under the
			// server key, so the decryption below always has a value to work on.
			if ( String.IsNullOrEmpty(StringUtil.RTrim( context.GetCookie( "GX_SESSION_ID"))) )
			{
				gxcookieaux = context.SetCookie( "GX_SESSION_ID", Crypto.Encrypt64( Crypto.GetEncryptionKey( ), Crypto.GetServerKey( )), "", DateTime.MinValue, "", 0);
			}
			// Whether the cookie was just created or sent by the client, it is decrypted with the
			// server key.
			GXKey = Crypto.Decrypt64( context.GetCookie( "GX_SESSION_ID"), Crypto.GetServerKey( ));
			// The first web parameter is pulled only when no parameters have been read yet.
			if ( (0==nGotPars) )
			{
				entryPointCalled = false;
				gxfirstwebparm = GetNextPar( );
			}
			if ( (0==GxWebError) )
			{
				executePrivate();
			}
			cleanup();
		}

		/// <summary>
		/// Standalone constructor. It builds its own context and data stores and sets IsMain, so
		/// cleanup also closes the database connections.
		/// </summary>
		public adevuelveresultadocfe( )
		{
			context = new GeneXus.Application.GxContext();
			DataStoreUtil.LoadDataStores( context);
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		/// <summary>
		/// Shares the caller's context. IsMain is false, so cleanup leaves the caller's connections
		/// open.
		/// </summary>
		public adevuelveresultadocfe( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsCouldAPP = context.GetDataStore("CouldAPP");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		/// <summary>
		/// In-process run on the current thread. initialize must come first so that the cursor
		/// buffers and pr_default exist.
		/// </summary>
		public void execute( )
		{
			initialize();
			executePrivate();
		}

		/// <summary>
		/// Fire-and-forget run. A fresh standalone instance copies the submit settings from this
		/// context, is initialized here, and is then run on a thread-pool thread, so this method
		/// returns before any work is done.
		/// </summary>
		public void executeSubmit( )
		{
			adevuelveresultadocfe objadevuelveresultadocfe;
			objadevuelveresultadocfe = new adevuelveresultadocfe();
			objadevuelveresultadocfe.context.SetSubmitInitialConfig(context);
			objadevuelveresultadocfe.initialize();
			ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ), objadevuelveresultadocfe);
		}

		/// <summary>
		/// Thread-pool callback. Any exception is written to the event log under "Design" and then
		/// rethrown.
		/// </summary>
		void executePrivateCatch( object stateInfo )
		{
			try
			{
				((adevuelveresultadocfe)stateInfo).executePrivate();
			}
			catch (Exception ex)
			{
				GXUtil.SaveToEventLog("Design", ex);
				throw;
			}
		}

		/// <summary>
		/// Parses the request text, reads at most one FEcfcab row, builds the SDT, serializes it
		/// and writes the XML to the response. cleanup runs on every path out of this method.
		/// </summary>
		void executePrivate( )
		{
			// The whole request text, as returned by ToString, is the only input. All three keys
			// are cut out of it by position.
			AV40Varchar = AV39httprequest.ToString();
			// Positions are 1-based. For the text "12-345-DDMMYYYY-", the first dash is found at
			// position 3, so pos becomes 2 and the company id is Val("12") = 12.
			AV45pos = (short)(StringUtil.StringSearch( AV40Varchar, "-", 1));
			AV45pos = (short)(AV45pos-1);
			AV48cantidad = AV45pos;
			AV8EmpresaId = (long)(NumberUtil.Val( StringUtil.Substring( AV40Varchar, 1, AV45pos), "."));
			// The next field starts two past the end of the previous one, which skips the dash. In
			// the example, inicio is 4, the next dash is at 7, cantidad is 3, and the header id is
			// Val("345") = 345.
			AV46inicio = (short)(AV45pos+2);
			AV45pos = (short)(StringUtil.StringSearch( AV40Varchar, "-", AV46inicio));
			AV48cantidad = AV45pos-AV46inicio;
			AV45pos = (short)(AV45pos-1);
			AV21fecabid = (long)(NumberUtil.Val( StringUtil.Substring( AV40Varchar, AV46inicio, AV48cantidad), "."));
			// The date field also needs a closing dash. In the example, inicio is 8, the dash is
			// at 16, cantidad is 8, and fechaStr is "DDMMYYYY".
			AV46inicio = (short)(AV45pos+2);
			AV45pos = (short)(StringUtil.StringSearch( AV40Varchar, "-", AV46inicio));
			AV48cantidad = AV45pos-AV46inicio;
			AV45pos = (short)(AV45pos-1);
			AV44fechaStr = StringUtil.Substring( AV40Varchar, AV46inicio, AV48cantidad);
			// The date is read as day-month-year: characters 5 to 8 give the year, 3 to 4 the
			// month, and 1 to 2 the day.
			AV43aa = (short)(NumberUtil.Val( StringUtil.Substring( AV44fechaStr, 5, 4), "."));
			AV42mm = (short)(NumberUtil.Val( StringUtil.Substring( AV44fechaStr, 3, 2), "."));
			AV41dd = (short)(NumberUtil.Val( StringUtil.Substring( AV44fechaStr, 1, 2), "."));
			AV25FEFechaAlta = context.localUtil.YMDToD( AV43aa, AV42mm, AV41dd);
			// Writes two trace lines under the program name: the raw request text, then the parsed
			// keys with the date formatted as day/month/year.
			new prcdebug_x(context ).execute(  AV51Pgmname,  AV40Varchar) ;
			new prcdebug_x(context ).execute(  AV51Pgmname,  StringUtil.Str( AV8EmpresaId, 18, 0)+" CabId: "+StringUtil.Str( AV21fecabid, 15, 0)+" Fecha: "+context.localUtil.DToC( AV25FEFechaAlta, 2, "/")) ;
			AV31outxml = "";
			// Row-found flag. It stays 0 unless the loop below runs at least once, and a 0 after
			// the loop marks the request as not found.
			AV52GXLvl130 = 0;
			/* Using cursor P00CR2 */
			pr_default.execute(0, new Object[] {AV8EmpresaId, AV25FEFechaAlta, AV21fecabid});
			// Status 101 means the cursor has no more rows. The body ends in break, so at most one
			// row is ever used, even if the keys matched several.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A3FECabId = P00CR2_A3FECabId[0];
				A2FEFechaAlta = P00CR2_A2FEFechaAlta[0];
				A1EmpresaId = P00CR2_A1EmpresaId[0];
				A316FEQRImageType = P00CR2_A316FEQRImageType[0];
				n316FEQRImageType = P00CR2_n316FEQRImageType[0];
				// The file type and file name of the QR image come straight from the type and name
				// columns of the same row.
				A314FEQRImage_Filetype = A316FEQRImageType;
				A315FEQRImageName = P00CR2_A315FEQRImageName[0];
				n315FEQRImageName = P00CR2_n315FEQRImageName[0];
				A314FEQRImage_Filename = A315FEQRImageName;
				A321FEFacturaIdUnico = P00CR2_A321FEFacturaIdUnico[0];
				n321FEFacturaIdUnico = P00CR2_n321FEFacturaIdUnico[0];
				A103FECabEstadoFactura = P00CR2_A103FECabEstadoFactura[0];
				n103FECabEstadoFactura = P00CR2_n103FECabEstadoFactura[0];
				A232FEEstadoEntreEmpresas = P00CR2_A232FEEstadoEntreEmpresas[0];
				n232FEEstadoEntreEmpresas = P00CR2_n232FEEstadoEntreEmpresas[0];
				A180FECorreoReceptor = P00CR2_A180FECorreoReceptor[0];
				n180FECorreoReceptor = P00CR2_n180FECorreoReceptor[0];
				A102FECabTmstFirma = P00CR2_A102FECabTmstFirma[0];
				n102FECabTmstFirma = P00CR2_n102FECabTmstFirma[0];
				A6FEIDDocNro = P00CR2_A6FEIDDocNro[0];
				n6FEIDDocNro = P00CR2_n6FEIDDocNro[0];
				A5FEIDDocSerie = P00CR2_A5FEIDDocSerie[0];
				n5FEIDDocSerie = P00CR2_n5FEIDDocSerie[0];
				A105FECAEDnro = P00CR2_A105FECAEDnro[0];
				n105FECAEDnro = P00CR2_n105FECAEDnro[0];
				A106FECAEHnro = P00CR2_A106FECAEHnro[0];
				n106FECAEHnro = P00CR2_n106FECAEHnro[0];
				A107FECAENA = P00CR2_A107FECAENA[0];
				n107FECAENA = P00CR2_n107FECAENA[0];
				A109FECAEFVD = P00CR2_A109FECAEFVD[0];
				n109FECAEFVD = P00CR2_n109FECAEFVD[0];
				A231FEHash = P00CR2_A231FEHash[0];
				n231FEHash = P00CR2_n231FEHash[0];
				A259FEQRLink = P00CR2_A259FEQRLink[0];
				n259FEQRLink = P00CR2_n259FEQRLink[0];
				A224FECabAptaResumen = P00CR2_A224FECabAptaResumen[0];
				n224FECabAptaResumen = P00CR2_n224FECabAptaResumen[0];
				A225FECabSuperaTope = P00CR2_A225FECabSuperaTope[0];
				n225FECabSuperaTope = P00CR2_n225FECabSuperaTope[0];
				A157SobreId = P00CR2_A157SobreId[0];
				n157SobreId = P00CR2_n157SobreId[0];
				A340FENroOrdId = P00CR2_A340FENroOrdId[0];
				n340FENroOrdId = P00CR2_n340FENroOrdId[0];
				A236SobreEEId = P00CR2_A236SobreEEId[0];
				n236SobreEEId = P00CR2_n236SobreEEId[0];
				A341FENroOrdIdEE = P00CR2_A341FENroOrdIdEE[0];
				n341FENroOrdIdEE = P00CR2_n341FENroOrdIdEE[0];
				A154FEError = P00CR2_A154FEError[0];
				n154FEError = P00CR2_n154FEError[0];
				A314FEQRImage = P00CR2_A314FEQRImage[0];
				n314FEQRImage = P00CR2_n314FEQRImage[0];
				// Marks that a row was found. Without this, the not-found branch below would
				// overwrite the good result.
				AV52GXLvl130 = 1;
				new prcdebug_x(context ).execute(  AV51Pgmname,  StringUtil.Str( A3FECabId, 15, 0)+" Encontro factura") ;
				// After each SDT property is set, the whole SDT is also pushed into the ajax
				// response context. The body sent back is only the XML built further down.
				AV15datosExtraComprobante.gxTpr_Fefacturaidunico = A321FEFacturaIdUnico;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feestadofactura = A103FECabEstadoFactura;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feestadofacturaee = A232FEEstadoEntreEmpresas;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecorreoreceptor = A180FECorreoReceptor;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecabtmstfirma = A102FECabTmstFirma;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feiddocnro = A6FEIDDocNro;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feiddocserie = A5FEIDDocSerie;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecaednro = A105FECAEDnro;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecaehnro = A106FECAEHnro;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecaena = A107FECAENA;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecaefvd = A109FECAEFVD;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fehash = A231FEHash;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feqrlink = A259FEQRLink;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				// Two configuration switches, compared with "S", decide how the QR image goes out.
				// The ignore switch is checked first and wins over the Base64 switch.
				new prcgetparm(context ).execute( "WSIGNORARETQRIMAGE", out  AV29ignoraRetornoQRImage) ;
				new prcgetparm(context ).execute( "WS_OUT_QR_BASE64", out  AV32QRIMAGE64bits) ;
				if ( StringUtil.StrCmp(AV29ignoraRetornoQRImage, "S") == 0 )
				{
					// With WSIGNORARETQRIMAGE set to "S", the image is sent as an empty string.
					AV15datosExtraComprobante.gxTpr_Feqrimage = "";
					context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				}
				else if ( StringUtil.StrCmp(AV32QRIMAGE64bits, "S") == 0 )
				{
					// With WS_OUT_QR_BASE64 set to "S", the stored image is read through
					// FileToBase64 and sent as Base64 text.
					AV15datosExtraComprobante.gxTpr_Feqrimage = context.FileToBase64( A314FEQRImage);
					context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				}
				else
				{
					// Otherwise the stored column value is copied unchanged.
					AV15datosExtraComprobante.gxTpr_Feqrimage = A314FEQRImage;
					context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				}
				AV15datosExtraComprobante.gxTpr_Feaptaresumen = A224FECabAptaResumen;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fesuperatope = A225FECabSuperaTope;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Sobreid = A157SobreId;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				// AV34sobreId must be set before S12235 runs, because it is the second parameter
				// of the SobreCFE cursor.
				AV34sobreId = A157SobreId;
				S12235 ();
				// When the subroutine asks to stop, cursor 0 is closed and cleanup runs before the
				// early return.
				if ( returnInSub )
				{
					pr_default.close(0);
					cleanup();
					return;
				}
				AV15datosExtraComprobante.gxTpr_Fenroordid = A340FENroOrdId;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Sobreeeid = A236SobreEEId;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fenroordidee = A341FENroOrdIdEE;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fefechaalta = A2FEFechaAlta;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Fecabid = A3FECabId;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				// Error is 0 on the found path, but Errormsg still carries the row's FEError
				// column. A caller can therefore receive Error 0 with a non-empty message.
				AV15datosExtraComprobante.gxTpr_Error = 0;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Errormsg = A154FEError;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				S11212 ();
				if ( returnInSub )
				{
					pr_default.close(0);
					cleanup();
					return;
				}
				// Serializes the SDT under the root element DatosExtraComprobante. Because
				// AV31outxml is then non-empty, the error branch below is skipped.
				AV31outxml = AV15datosExtraComprobante.ToXml(false, true, "DatosExtraComprobante", "");
				AV18error = false;
				AV19ErrorMsg = "";
				// Leaves after the first row. The cursor is closed right after the loop.
				break;
			}
			pr_default.close(0);
			// No row matched the three keys, so the request counts as an error.
			if ( AV52GXLvl130 == 0 )
			{
				AV18error = true;
			}
			// The error body is built only when nothing has been serialized yet. Error becomes 1,
			// FEEstadoFactura becomes "PF", and Errormsg takes AV19ErrorMsg, which no shown path
			// sets to anything but "".
			if ( AV18error && ( StringUtil.StrCmp(AV31outxml, "") == 0 ) )
			{
				AV15datosExtraComprobante.gxTpr_Errormsg = AV19ErrorMsg;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Error = 1;
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV15datosExtraComprobante.gxTpr_Feestadofactura = "PF";
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				AV31outxml = AV15datosExtraComprobante.ToXml(false, true, "DatosExtraComprobante", "");
			}
			// Exactly one XML document is written: either the found row or the error form.
			AV47httpresponse.AddString(AV31outxml);
			// If a redirect location has been set on the context, the client is redirected and the
			// location is cleared so it is not reused.
			if ( ! (String.IsNullOrEmpty(StringUtil.RTrim( context.wjLoc))) )
			{
				context.Redirect( context.wjLoc);
				context.wjLoc = "";
			}
			cleanup();
		}

		protected void S11212( )
		{
		}

		/// <summary>
		/// Fills Sobreconsultafechahora from the SobreCFE row that matches the company id and
		/// AV34sobreId. A stored timestamp is used when it is present and not DateTime.MinValue. If
		/// the row exists but has no usable timestamp, the value is the server time taken on entry
		/// plus 600. If no row exists, the value is the server time at that moment.
		/// </summary>
		protected void S12235( )
		{
			// The server time is read once, before the query, so the "plus 600" value is based on
			// the moment the subroutine started.
			AV28horaActual = DateTimeUtil.ServerNow( context, "DEFAULT");
			AV53GXLvl237 = 0;
			/* Using cursor P00CR3 */
			pr_default.execute(1, new Object[] {AV8EmpresaId, AV34sobreId});
			// Like the main loop, this reads at most one row and then breaks.
			while ( (pr_default.getStatus(1) != 101) )
			{
				A157SobreId = P00CR3_A157SobreId[0];
				n157SobreId = P00CR3_n157SobreId[0];
				A1EmpresaId = P00CR3_A1EmpresaId[0];
				A199SobreConsultaFechaHora = P00CR3_A199SobreConsultaFechaHora[0];
				AV53GXLvl237 = 1;
				// Both checks must pass: the value must not be DateTime.MinValue and its null flag
				// must be false. Otherwise the fallback is used.
				if ( ! (DateTime.MinValue==A199SobreConsultaFechaHora) && ! P00CR3_n199SobreConsultaFechaHora[0] )
				{
					AV15datosExtraComprobante.gxTpr_Sobreconsultafechahora = A199SobreConsultaFechaHora;
					context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				}
				else
				{
					// TAdd adds 600 to the time read on entry. It is not recomputed here.
					AV15datosExtraComprobante.gxTpr_Sobreconsultafechahora = DateTimeUtil.TAdd( AV28horaActual, 600);
					context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
				}
				break;
			}
			pr_default.close(1);
			// No matching SobreCFE row was found, so the current server time is used as it is.
			if ( AV53GXLvl237 == 0 )
			{
				AV15datosExtraComprobante.gxTpr_Sobreconsultafechahora = DateTimeUtil.ServerNow( context, "DEFAULT");
				context.httpAjaxContext.ajax_rsp_assign_sdt_attri("", false, "AV15datosExtraComprobante", AV15datosExtraComprobante);
			}
		}

		/// <summary>
		/// Closes open cursors. Connections are closed only when this instance owns its context
		/// (IsMain); then exitApplication runs.
		/// </summary>
		public void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Resets every field and allocates the one-element arrays that the cursors write into. It
		/// then builds pr_default with those arrays, so it must run before any cursor is executed.
		/// </summary>
		public override void initialize( )
		{
			GXKey = "";
			gxfirstwebparm = "";
			AV40Varchar = "";
			AV39httprequest = new GxHttpRequest( context);
			AV44fechaStr = "";
			AV25FEFechaAlta = DateTime.MinValue;
			AV51Pgmname = "";
			AV31outxml = "";
			scmdbuf = "";
			P00CR2_A3FECabId = new long[1] ;
			P00CR2_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
			P00CR2_A1EmpresaId = new long[1] ;
			P00CR2_A316FEQRImageType = new String[] {""} ;
			P00CR2_n316FEQRImageType = new bool[] {false} ;
			P00CR2_A315FEQRImageName = new String[] {""} ;
			P00CR2_n315FEQRImageName = new bool[] {false} ;
			P00CR2_A321FEFacturaIdUnico = new String[] {""} ;
			P00CR2_n321FEFacturaIdUnico = new bool[] {false} ;
			P00CR2_A103FECabEstadoFactura = new String[] {""} ;
			P00CR2_n103FECabEstadoFactura = new bool[] {false} ;
			P00CR2_A232FEEstadoEntreEmpresas = new String[] {""} ;
			P00CR2_n232FEEstadoEntreEmpresas = new bool[] {false} ;
			P00CR2_A180FECorreoReceptor = new String[] {""} ;
			P00CR2_n180FECorreoReceptor = new bool[] {false} ;
			P00CR2_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
			P00CR2_n102FECabTmstFirma = new bool[] {false} ;
			P00CR2_A6FEIDDocNro = new int[1] ;
			P00CR2_n6FEIDDocNro = new bool[] {false} ;
			P00CR2_A5FEIDDocSerie = new String[] {""} ;
			P00CR2_n5FEIDDocSerie = new bool[] {false} ;
			P00CR2_A105FECAEDnro = new int[1] ;
			P00CR2_n105FECAEDnro = new bool[] {false} ;
			P00CR2_A106FECAEHnro = new int[1] ;
			P00CR2_n106FECAEHnro = new bool[] {false} ;
			P00CR2_A107FECAENA = new long[1] ;
			P00CR2_n107FECAENA = new bool[] {false} ;
			P00CR2_A109FECAEFVD = new DateTime[] {DateTime.MinValue} ;
			P00CR2_n109FECAEFVD = new bool[] {false} ;
			P00CR2_A231FEHash = new String[] {""} ;
			P00CR2_n231FEHash = new bool[] {false} ;
			P00CR2_A259FEQRLink = new String[] {""} ;
			P00CR2_n259FEQRLink = new bool[] {false} ;
			P00CR2_A224FECabAptaResumen = new short[1] ;
			P00CR2_n224FECabAptaResumen = new bool[] {false} ;
			P00CR2_A225FECabSuperaTope = new short[1] ;
			P00CR2_n225FECabSuperaTope = new bool[] {false} ;
			P00CR2_A157SobreId = new long[1] ;
			P00CR2_n157SobreId = new bool[] {false} ;
			P00CR2_A340FENroOrdId = new short[1] ;
			P00CR2_n340FENroOrdId = new bool[] {false} ;
			P00CR2_A236SobreEEId = new long[1] ;
			P00CR2_n236SobreEEId = new bool[] {false} ;
			P00CR2_A341FENroOrdIdEE = new short[1] ;
			P00CR2_n341FENroOrdIdEE = new bool[] {false} ;
			P00CR2_A154FEError = new String[] {""} ;
			P00CR2_n154FEError = new bool[] {false} ;
			P00CR2_A314FEQRImage = new String[] {""} ;
			P00CR2_n314FEQRImage = new bool[] {false} ;
			A2FEFechaAlta = DateTime.MinValue;
			A316FEQRImageType = "";
			A314FEQRImage_Filename = "";
			A315FEQRImageName = "";
			A314FEQRImage_Filetype = "";
			A321FEFacturaIdUnico = "";
			A103FECabEstadoFactura = "";
			A232FEEstadoEntreEmpresas = "";
			A180FECorreoReceptor = "";
			A102FECabTmstFirma = DateTime.MinValue;
			A5FEIDDocSerie = "";
			A109FECAEFVD = DateTime.MinValue;
			A231FEHash = "";
			A259FEQRLink = "";
			A154FEError = "";
			A314FEQRImage = "";
			AV15datosExtraComprobante = new SdtDatosExtraComprobante(context);
			AV29ignoraRetornoQRImage = "";
			AV32QRIMAGE64bits = "";
			AV19ErrorMsg = "";
			AV47httpresponse = new GxHttpResponse( context);
			AV28horaActual = DateTime.MinValue;
			P00CR3_A157SobreId = new long[1] ;
			P00CR3_n157SobreId = new bool[] {false} ;
			P00CR3_A1EmpresaId = new long[1] ;
			P00CR3_A199SobreConsultaFechaHora = new DateTime[] {DateTime.MinValue} ;
			A199SobreConsultaFechaHora = DateTime.MinValue;
			P00CR3_n199SobreConsultaFechaHora = new bool[] {false} ;
			// Each inner array lists one cursor's buffers, and position n matches buf[n] in
			// getResults. Adding or reordering a column means changing both lists together.
			pr_default = new DataStoreProvider(context, new adevuelveresultadocfe__default(),
				new Object[][] {
					new Object[] {
					P00CR2_A3FECabId, P00CR2_A2FEFechaAlta, P00CR2_A1EmpresaId, P00CR2_A316FEQRImageType, P00CR2_n316FEQRImageType, P00CR2_A315FEQRImageName, P00CR2_n315FEQRImageName, P00CR2_A321FEFacturaIdUnico, P00CR2_n321FEFacturaIdUnico, P00CR2_A103FECabEstadoFactura,
					P00CR2_n103FECabEstadoFactura, P00CR2_A232FEEstadoEntreEmpresas, P00CR2_n232FEEstadoEntreEmpresas, P00CR2_A180FECorreoReceptor, P00CR2_n180FECorreoReceptor, P00CR2_A102FECabTmstFirma, P00CR2_n102FECabTmstFirma, P00CR2_A6FEIDDocNro, P00CR2_n6FEIDDocNro, P00CR2_A5FEIDDocSerie,
					P00CR2_n5FEIDDocSerie, P00CR2_A105FECAEDnro, P00CR2_n105FECAEDnro, P00CR2_A106FECAEHnro, P00CR2_n106FECAEHnro, P00CR2_A107FECAENA, P00CR2_n107FECAENA, P00CR2_A109FECAEFVD, P00CR2_n109FECAEFVD, P00CR2_A231FEHash,
					P00CR2_n231FEHash, P00CR2_A259FEQRLink, P00CR2_n259FEQRLink, P00CR2_A224FECabAptaResumen, P00CR2_n224FECabAptaResumen, P00CR2_A225FECabSuperaTope, P00CR2_n225FECabSuperaTope, P00CR2_A157SobreId, P00CR2_n157SobreId, P00CR2_A340FENroOrdId,
					P00CR2_n340FENroOrdId, P00CR2_A236SobreEEId, P00CR2_n236SobreEEId, P00CR2_A341FENroOrdIdEE, P00CR2_n341FENroOrdIdEE, P00CR2_A154FEError, P00CR2_n154FEError, P00CR2_A314FEQRImage, P00CR2_n314FEQRImage
					}
					, new Object[] {
					P00CR3_A157SobreId, P00CR3_A1EmpresaId, P00CR3_A199SobreConsultaFechaHora
					}
				}
			);
			/* GeneXus formulas. */
			AV51Pgmname = "ADevuelveResultadoCFE";
			// The program name is used as the source label in the prcdebug_x traces. Gx_err is
			// cleared so earlier errors do not carry over.
			context.Gx_err = 0;
		}

		private short gxcookieaux ;
		private short nGotPars ;
		private short GxWebError ;
		/// <summary>
		/// 1-based position of the dash found most recently. It is held in a short, as are inicio
		/// and the date parts.
		/// </summary>
		private short AV45pos ;
		private short AV46inicio ;
		private short AV43aa ;
		private short AV42mm ;
		private short AV41dd ;
		/// <summary>
		/// Set to 1 once the FEcfcab cursor returns a row.
		/// </summary>
		private short AV52GXLvl130 ;
		private short A224FECabAptaResumen ;
		private short A225FECabSuperaTope ;
		private short A340FENroOrdId ;
		private short A341FENroOrdIdEE ;
		/// <summary>
		/// Set to 1 once the SobreCFE cursor returns a row.
		/// </summary>
		private short AV53GXLvl237 ;
		/// <summary>
		/// Number of characters in the field being cut from the request text.
		/// </summary>
		private int AV48cantidad ;
		private int A6FEIDDocNro ;
		private int A105FECAEDnro ;
		private int A106FECAEHnro ;
		private long AV8EmpresaId ;
		private long AV21fecabid ;
		private long A3FECabId ;
		private long A1EmpresaId ;
		private long A107FECAENA ;
		private long A157SobreId ;
		private long A236SobreEEId ;
		private long AV34sobreId ;
		private String GXKey ;
		private String gxfirstwebparm ;
		private String AV51Pgmname ;
		private String scmdbuf ;
		private String A314FEQRImage_Filename ;
		private String A314FEQRImage_Filetype ;
		private String A103FECabEstadoFactura ;
		private String A232FEEstadoEntreEmpresas ;
		private DateTime A102FECabTmstFirma ;
		private DateTime AV28horaActual ;
		private DateTime A199SobreConsultaFechaHora ;
		private DateTime AV25FEFechaAlta ;
		private DateTime A2FEFechaAlta ;
		private DateTime A109FECAEFVD ;
		private bool entryPointCalled ;
		/// <summary>
		/// Fields starting with n are null indicators paired with the matching A field, set from
		/// wasNull when the row is read.
		/// </summary>
		private bool n316FEQRImageType ;
		private bool n315FEQRImageName ;
		private bool n321FEFacturaIdUnico ;
		private bool n103FECabEstadoFactura ;
		private bool n232FEEstadoEntreEmpresas ;
		private bool n180FECorreoReceptor ;
		private bool n102FECabTmstFirma ;
		private bool n6FEIDDocNro ;
		private bool n5FEIDDocSerie ;
		private bool n105FECAEDnro ;
		private bool n106FECAEHnro ;
		private bool n107FECAENA ;
		private bool n109FECAEFVD ;
		private bool n231FEHash ;
		private bool n259FEQRLink ;
		private bool n224FECabAptaResumen ;
		private bool n225FECabSuperaTope ;
		private bool n157SobreId ;
		private bool n340FENroOrdId ;
		private bool n236SobreEEId ;
		private bool n341FENroOrdIdEE ;
		private bool n154FEError ;
		private bool n314FEQRImage ;
		/// <summary>
		/// Checked after each subroutine call. When true, executePrivate closes the cursor and
		/// returns.
		/// </summary>
		private bool returnInSub ;
		/// <summary>
		/// Marks the not-found case, which leads to the error XML.
		/// </summary>
		private bool AV18error ;
		private String AV40Varchar ;
		private String AV44fechaStr ;
		private String AV31outxml ;
		private String A316FEQRImageType ;
		private String A315FEQRImageName ;
		private String A321FEFacturaIdUnico ;
		private String A180FECorreoReceptor ;
		private String A5FEIDDocSerie ;
		private String A231FEHash ;
		private String A259FEQRLink ;
		private String A154FEError ;
		private String AV29ignoraRetornoQRImage ;
		private String AV32QRIMAGE64bits ;
		private String AV19ErrorMsg ;
		private String A314FEQRImage ;
		private GeneXus.Data.IGxDataStore dsCouldAPP ;
		private GeneXus.Data.IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		/// <summary>
		/// Each array holds the value of one column from the current row, in slot 0 only.
		/// getResults writes it and executePrivate copies it into the A fields.
		/// </summary>
		private long[] P00CR2_A3FECabId ;
		private DateTime[] P00CR2_A2FEFechaAlta ;
		private long[] P00CR2_A1EmpresaId ;
		private String[] P00CR2_A316FEQRImageType ;
		private bool[] P00CR2_n316FEQRImageType ;
		private String[] P00CR2_A315FEQRImageName ;
		private bool[] P00CR2_n315FEQRImageName ;
		private String[] P00CR2_A321FEFacturaIdUnico ;
		private bool[] P00CR2_n321FEFacturaIdUnico ;
		private String[] P00CR2_A103FECabEstadoFactura ;
		private bool[] P00CR2_n103FECabEstadoFactura ;
		private String[] P00CR2_A232FEEstadoEntreEmpresas ;
		private bool[] P00CR2_n232FEEstadoEntreEmpresas ;
		private String[] P00CR2_A180FECorreoReceptor ;
		private bool[] P00CR2_n180FECorreoReceptor ;
		private DateTime[] P00CR2_A102FECabTmstFirma ;
		private bool[] P00CR2_n102FECabTmstFirma ;
		private int[] P00CR2_A6FEIDDocNro ;
		private bool[] P00CR2_n6FEIDDocNro ;
		private String[] P00CR2_A5FEIDDocSerie ;
		private bool[] P00CR2_n5FEIDDocSerie ;
		private int[] P00CR2_A105FECAEDnro ;
		private bool[] P00CR2_n105FECAEDnro ;
		private int[] P00CR2_A106FECAEHnro ;
		private bool[] P00CR2_n106FECAEHnro ;
		private long[] P00CR2_A107FECAENA ;
		private bool[] P00CR2_n107FECAENA ;
		private DateTime[] P00CR2_A109FECAEFVD ;
		private bool[] P00CR2_n109FECAEFVD ;
		private String[] P00CR2_A231FEHash ;
		private bool[] P00CR2_n231FEHash ;
		private String[] P00CR2_A259FEQRLink ;
		private bool[] P00CR2_n259FEQRLink ;
		private short[] P00CR2_A224FECabAptaResumen ;
		private bool[] P00CR2_n224FECabAptaResumen ;
		private short[] P00CR2_A225FECabSuperaTope ;
		private bool[] P00CR2_n225FECabSuperaTope ;
		private long[] P00CR2_A157SobreId ;
		private bool[] P00CR2_n157SobreId ;
		private short[] P00CR2_A340FENroOrdId ;
		private bool[] P00CR2_n340FENroOrdId ;
		private long[] P00CR2_A236SobreEEId ;
		private bool[] P00CR2_n236SobreEEId ;
		private short[] P00CR2_A341FENroOrdIdEE ;
		private bool[] P00CR2_n341FENroOrdIdEE ;
		private String[] P00CR2_A154FEError ;
		private bool[] P00CR2_n154FEError ;
		private String[] P00CR2_A314FEQRImage ;
		private bool[] P00CR2_n314FEQRImage ;
		/// <summary>
		/// Buffers for the SobreCFE cursor, in the same order as its result columns.
		/// </summary>
		private long[] P00CR3_A157SobreId ;
		private bool[] P00CR3_n157SobreId ;
		private long[] P00CR3_A1EmpresaId ;
		private DateTime[] P00CR3_A199SobreConsultaFechaHora ;
		private bool[] P00CR3_n199SobreConsultaFechaHora ;
		private GxHttpRequest AV39httprequest ;
		private GxHttpResponse AV47httpresponse ;
		private SdtDatosExtraComprobante AV15datosExtraComprobante ;
	}

	/// <summary>
	/// Defines the two cursors and copies their result columns into the buffer arrays by position.
	/// Cursor 0 is P00CR2 (FEcfcab) and cursor 1 is P00CR3 (SobreCFE), matching the indexes passed
	/// to pr_default.execute.
	/// </summary>
	public class adevuelveresultadocfe__default : DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Both cursors are read-forward cursors. Their order here fixes the numbers 0 and 1 used
		/// by the procedure.
		/// </summary>
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			 new ForEachCursor(def[0])
			,new ForEachCursor(def[1])
		};
	}

	/// <summary>
	/// Static, so the definitions are shared by every instance once built.
	/// </summary>
	private static CursorDef[] def;
	private void cursorDefinitions( )
	{
		// The definitions are built on first use only. Later calls reuse the same array.
		if ( def != null )
			return;
		// The FEcfcab query reads WITH (NOLOCK) and filters on all three parsed keys. Its
		// parameters are bound in the order of the object array passed to execute: company id,
		// date, header id.
		def= new CursorDef[] {
			new CursorDef("P00CR2", "SELECT FECabId, FEFechaAlta, EmpresaId, FEQRImageType, FEQRImageName, FEFacturaIdUnico, FECabEstadoFactura, FEEstadoEntreEmpresas, FECorreoReceptor, FECabTmstFirma, FEIDDocNro, FEIDDocSerie, FECAEDnro, FECAEHnro, FECAENA, FECAEFVD, FEHash, FEQRLink, FECabAptaResumen, FECabSuperaTope, SobreId, FENroOrdId, SobreEEId, FENroOrdIdEE, FEError, FEQRImage FROM FEcfcab WITH (NOLOCK) WHERE EmpresaId = ( :AV8EmpresaId) AND FEFechaAlta = ( :AV25FEFechaAlta) AND FECabId = :AV21fecabid ORDER BY FEFechaAlta, EmpresaId, FECabId  OPTION (OPTIMIZE FOR UNKNOWN )",true, GxErrorMask.GX_NOMASK, false, this,0,true )
			,new CursorDef("P00CR3", "SELECT SobreId, EmpresaId, SobreConsultaFechaHora FROM SobreCFE WHERE EmpresaId = ( :AV8EmpresaId) AND SobreId = ( :AV34sobreId) ORDER BY EmpresaId, SobreId  OPTION (OPTIMIZE FOR UNKNOWN )",true, GxErrorMask.GX_NOMASK, false, this,0,true )
		};
	}

	/// <summary>
	/// Result columns are numbered from 1. For each nullable column, the value goes into one buffer
	/// slot and wasNull goes into the next slot.
	/// </summary>
	public void getResults( int cursor ,
			  IFieldGetter rslt ,
			  Object[] buf )
	{
		switch ( cursor )
		{
				// The first three columns (FECabId, FEFechaAlta, EmpresaId) are read without null
				// flags. The 26 columns then fill buffer slots 0 to 48, and FEQRImage is read as
				// long text into slot 47.
				case 0 :
				((long[]) buf[0])[0] = rslt.getLong(1);
				((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
				((long[]) buf[2])[0] = rslt.getLong(3);
				((String[]) buf[3])[0] = rslt.getVarchar(4);
				((bool[]) buf[4])[0] = rslt.wasNull();
				((String[]) buf[5])[0] = rslt.getVarchar(5);
				((bool[]) buf[6])[0] = rslt.wasNull();
				((String[]) buf[7])[0] = rslt.getVarchar(6);
				((bool[]) buf[8])[0] = rslt.wasNull();
				((String[]) buf[9])[0] = rslt.getString(7, 2);
				((bool[]) buf[10])[0] = rslt.wasNull();
				((String[]) buf[11])[0] = rslt.getString(8, 2);
				((bool[]) buf[12])[0] = rslt.wasNull();
				((String[]) buf[13])[0] = rslt.getVarchar(9);
				((bool[]) buf[14])[0] = rslt.wasNull();
				((DateTime[]) buf[15])[0] = rslt.getGXDateTime(10);
				((bool[]) buf[16])[0] = rslt.wasNull();
				((int[]) buf[17])[0] = rslt.getInt(11);
				((bool[]) buf[18])[0] = rslt.wasNull();
				((String[]) buf[19])[0] = rslt.getString(12, 3);
				((bool[]) buf[20])[0] = rslt.wasNull();
				((int[]) buf[21])[0] = rslt.getInt(13);
				((bool[]) buf[22])[0] = rslt.wasNull();
				((int[]) buf[23])[0] = rslt.getInt(14);
				((bool[]) buf[24])[0] = rslt.wasNull();
				((long[]) buf[25])[0] = rslt.getLong(15);
				((bool[]) buf[26])[0] = rslt.wasNull();
				((DateTime[]) buf[27])[0] = rslt.getGXDate(16);
				((bool[]) buf[28])[0] = rslt.wasNull();
				((String[]) buf[29])[0] = rslt.getVarchar(17);
				((bool[]) buf[30])[0] = rslt.wasNull();
				((String[]) buf[31])[0] = rslt.getVarchar(18);
				((bool[]) buf[32])[0] = rslt.wasNull();
				((short[]) buf[33])[0] = rslt.getShort(19);
				((bool[]) buf[34])[0] = rslt.wasNull();
				((short[]) buf[35])[0] = rslt.getShort(20);
				((bool[]) buf[36])[0] = rslt.wasNull();
				((long[]) buf[37])[0] = rslt.getLong(21);
				((bool[]) buf[38])[0] = rslt.wasNull();
				((short[]) buf[39])[0] = rslt.getShort(22);
				((bool[]) buf[40])[0] = rslt.wasNull();
				((long[]) buf[41])[0] = rslt.getLong(23);
				((bool[]) buf[42])[0] = rslt.wasNull();
				((short[]) buf[43])[0] = rslt.getShort(24);
				((bool[]) buf[44])[0] = rslt.wasNull();
				((String[]) buf[45])[0] = rslt.getVarchar(25);
				((bool[]) buf[46])[0] = rslt.wasNull();
				((String[]) buf[47])[0] = rslt.getLongVarchar(26);
				((bool[]) buf[48])[0] = rslt.wasNull();
				// The columns for estado and serie are read as fixed-length strings of 2 and 3
				// characters.
				return;
			// The SobreCFE row gives SobreId, EmpresaId and SobreConsultaFechaHora into slots 0 to
			// 2. No wasNull values are read for this cursor.
			case 1 :
				((long[]) buf[0])[0] = rslt.getLong(1);
				((long[]) buf[1])[0] = rslt.getLong(2);
				((DateTime[]) buf[2])[0] = rslt.getGXDateTime(3);
				return;
		}
	}

}

}
