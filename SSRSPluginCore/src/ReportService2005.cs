// The web reference to SQL Server Reporting Services' ReportService2005.asmx, in the shape of a generated
// SOAP client proxy, with what SSRSPluginCoreClass calls.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SSRSPluginCore.ReportService2005
{
	/// <summary>
	/// No method here has a SoapHeader attribute, so calls carry no execution ID, unlike the
	/// execution proxy. The namespace string is the same as that proxy's.
	/// </summary>
	[WebServiceBinding(Name = "ReportingService2005Soap", Namespace = ReportingService2005.Namespace)]
	public class ReportingService2005 : SoapHttpClientProtocol
	{
		internal const string Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

		[SoapDocumentMethod(Namespace + "/ListChildren", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlArray("CatalogItems")]
		public CatalogItem[] ListChildren(string Item, bool Recursive)
		{
			// Recursive is passed through as given. With true, the server lists the whole subtree
			// under Item rather than only its direct children.
			object[] results = this.Invoke("ListChildren", new object[] { Item, Recursive });
			return (CatalogItem[])results[0];
		}

		[SoapDocumentMethod(Namespace + "/GetReportParameters", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlArray("Parameters")]
		public ReportParameter[] GetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials)
		{
			// All five arguments are sent. ParameterValue and DataSourceCredentials declare no
			// members here, so any non-null array elements serialize empty.
			object[] results = this.Invoke("GetReportParameters", new object[] { Report, HistoryID, ForRendering, Values, Credentials });
			return (ReportParameter[])results[0];
		}
	}

	[XmlType(Namespace = ReportingService2005.Namespace)]
	public class CatalogItem
	{
		public string ID;
		public string Name;
		public string Path;
		/// <summary>
		/// Deserialized by enum name, so a type name missing from ItemTypeEnum makes reading the
		/// response fail.
		/// </summary>
		public ItemTypeEnum Type;
		public string Description;
		/// <summary>
		/// These are not nullable, so an absent date element leaves DateTime.MinValue.
		/// </summary>
		public DateTime CreationDate;
		public DateTime ModifiedDate;
		public string CreatedBy;
		public string ModifiedBy;
	}

	[XmlType(Namespace = ReportingService2005.Namespace)]
	public enum ItemTypeEnum
	{
		/// <summary>
		/// As the first member it is 0, which makes it the value of an unset Type.
		/// </summary>
		Unknown,
		Folder,
		Report,
		Resource,
		LinkedReport,
		DataSource,
		Model
	}

	[XmlType(Namespace = ReportingService2005.Namespace)]
	public class ParameterValue
	{
	}

	[XmlType(Namespace = ReportingService2005.Namespace)]
	public class DataSourceCredentials
	{
	}

	[XmlType(Namespace = ReportingService2005.Namespace)]
	public class ReportParameter
	{
		/// <summary>
		/// Only the name is read from each returned parameter.
		/// </summary>
		public string Name;
	}
}
