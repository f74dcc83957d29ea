// The web reference to SQL Server Reporting Services' ReportExecution2005.asmx, in the shape of a generated
// SOAP client proxy, with what SSRSPluginCoreClass calls.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SSRSPluginCore.ReportExecutionService2005
{
	/// <summary>
	/// Every method below posts document/literal, wrapped requests whose SOAPAction is the shared
	/// namespace plus the operation name. For example, LoadReport sends the namespace followed by
	/// /LoadReport.
	/// </summary>
	[WebServiceBinding(Name = "ReportExecutionServiceSoap", Namespace = ReportExecutionService.Namespace)]
	public class ReportExecutionService : SoapHttpClientProtocol
	{
		internal const string Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";

		/// <summary>
		/// Carries the execution ID between calls. LoadReport is the only method whose InOut header
		/// reads the response header back into this field, and the other three only send it.
		/// LoadReport must therefore run before them for them to carry its ID.
		/// </summary>
		public ExecutionHeader ExecutionHeaderValue;

		[SoapHeader("ExecutionHeaderValue", Direction = SoapHeaderDirection.InOut)]
		[SoapDocumentMethod(Namespace + "/LoadReport", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("executionInfo")]
		public ExecutionInfo LoadReport(string Report, string HistoryID)
		{
			// Invoke returns the response's return value at index 0, followed by any out values in
			// order.
			object[] results = this.Invoke("LoadReport", new object[] { Report, HistoryID });
			return (ExecutionInfo)results[0];
		}

		[SoapHeader("ExecutionHeaderValue")]
		[SoapDocumentMethod(Namespace + "/SetExecutionParameters", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("executionInfo")]
		public ExecutionInfo SetExecutionParameters(ParameterValue[] Parameters, string ParameterLanguage)
		{
			object[] results = this.Invoke("SetExecutionParameters", new object[] { Parameters, ParameterLanguage });
			return (ExecutionInfo)results[0];
		}

		[SoapHeader("ExecutionHeaderValue")]
		[SoapDocumentMethod(Namespace + "/Render", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("Result", DataType = "base64Binary")]
		public byte[] Render(string Format, string DeviceInfo, out string Extension, out string MimeType, out string Encoding, out Warning[] Warnings, out string[] StreamIds)
		{
			// Only Format and DeviceInfo are sent. Invoke returns the result bytes at index 0 and
			// the five out values at indexes 1 to 5 in declaration order, so reordering the out
			// parameters would mismatch the casts below.
			object[] results = this.Invoke("Render", new object[] { Format, DeviceInfo });
			Extension = (string)results[1];
			MimeType = (string)results[2];
			Encoding = (string)results[3];
			Warnings = (Warning[])results[4];
			StreamIds = (string[])results[5];
			return (byte[])results[0];
		}

		[SoapHeader("ExecutionHeaderValue")]
		[SoapDocumentMethod(Namespace + "/GetExecutionInfo", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("executionInfo")]
		public ExecutionInfo GetExecutionInfo()
		{
			// The argument array is empty because the operation takes nothing but the execution
			// header.
			object[] results = this.Invoke("GetExecutionInfo", new object[0]);
			return (ExecutionInfo)results[0];
		}
	}

	[XmlType(Namespace = ReportExecutionService.Namespace)]
	[XmlRoot(Namespace = ReportExecutionService.Namespace, IsNullable = false)]
	public class ExecutionHeader : SoapHeader
	{
		/// <summary>
		/// Identifies the server-side execution and is filled from the LoadReport response header.
		/// </summary>
		public string ExecutionID;
	}

	/// <summary>
	/// Declares no members, so none of the response's execution details are read into it. Callers
	/// only get an object back.
	/// </summary>
	[XmlType(Namespace = ReportExecutionService.Namespace)]
	public class ExecutionInfo
	{
	}

	/// <summary>
	/// Each name and value pair here goes to SetExecutionParameters. It is a different type from
	/// the ReportService2005 ParameterValue, although both use the same XML namespace.
	/// </summary>
	[XmlType(Namespace = ReportExecutionService.Namespace)]
	public class ParameterValue
	{
		public string Name;
		public string Value;
	}

	/// <summary>
	/// Memberless like ExecutionInfo, so Render's warnings carry no detail here.
	/// </summary>
	[XmlType(Namespace = ReportExecutionService.Namespace)]
	public class Warning
	{
	}
}
