using System;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class SdtDatosExtraComprobante : GxUserType
	{
		public SdtDatosExtraComprobante( )
		{
		}

		public SdtDatosExtraComprobante( IGxContext context )
		{
		}

		[XmlElement("FEFacturaIdUnico")]
		public String gxTpr_Fefacturaidunico { get; set; } = "";
		[XmlElement("FEEstadoFactura")]
		public String gxTpr_Feestadofactura { get; set; } = "";
		[XmlElement("FEEstadoFacturaEE")]
		public String gxTpr_Feestadofacturaee { get; set; } = "";
		[XmlElement("FECorreoReceptor")]
		public String gxTpr_Fecorreoreceptor { get; set; } = "";
		[XmlElement("FECabTmstFirma")]
		public DateTime gxTpr_Fecabtmstfirma { get; set; }
		[XmlElement("FEIDDocNro")]
		public int gxTpr_Feiddocnro { get; set; }
		[XmlElement("FEIDDocSerie")]
		public String gxTpr_Feiddocserie { get; set; } = "";
		[XmlElement("FECAEDnro")]
		public int gxTpr_Fecaednro { get; set; }
		[XmlElement("FECAEHnro")]
		public int gxTpr_Fecaehnro { get; set; }
		[XmlElement("FECAENA")]
		public long gxTpr_Fecaena { get; set; }
		[XmlElement("FECAEFVD", DataType = "date")]
		public DateTime gxTpr_Fecaefvd { get; set; }
		[XmlElement("FEHash")]
		public String gxTpr_Fehash { get; set; } = "";
		[XmlElement("FEQRLink")]
		public String gxTpr_Feqrlink { get; set; } = "";
		[XmlElement("FEQRImage")]
		public String gxTpr_Feqrimage { get; set; } = "";
		[XmlElement("FEAptaResumen")]
		public short gxTpr_Feaptaresumen { get; set; }
		[XmlElement("FESuperaTope")]
		public short gxTpr_Fesuperatope { get; set; }
		[XmlElement("SobreId")]
		public long gxTpr_Sobreid { get; set; }
		[XmlElement("SobreConsultaFechaHora")]
		public DateTime gxTpr_Sobreconsultafechahora { get; set; }
		[XmlElement("FENroOrdId")]
		public short gxTpr_Fenroordid { get; set; }
		[XmlElement("SobreEEId")]
		public long gxTpr_Sobreeeid { get; set; }
		[XmlElement("FENroOrdIdEE")]
		public short gxTpr_Fenroordidee { get; set; }
		[XmlElement("FEFechaAlta", DataType = "date")]
		public DateTime gxTpr_Fefechaalta { get; set; }
		[XmlElement("FECabId")]
		public long gxTpr_Fecabid { get; set; }
		[XmlElement("Error")]
		public short gxTpr_Error { get; set; }
		[XmlElement("ErrorMsg")]
		public String gxTpr_Errormsg { get; set; } = "";
	}
}
