/*
 * Reads a server location and a virtual directory from a config file beside the assembly, then
 * exposes a COM object that lists, renders and links to reports held on a Reporting Services
 * server. Initialize must succeed first: it fills the two location fields and creates the catalog
 * proxy in rs, which every public method except GetReportFormatTypes checks for null. Report ids
 * passed in are catalog item IDs, resolved by GetReportDefinition through a full recursive catalog
 * listing. Output format ids from GetReportFormatTypes drive the renderer name, device info and
 * file extension used by RunExternalReport.
 */
using System;
using System.IO;
using System.Runtime.InteropServices; //Needed for class attributes
using System.Net;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using SSRSPluginCore.ReportExecutionService2005;
using SSRSPluginCore.ReportService2005;
using SSRSPluginCore;
using System.Reflection;

namespace SSRSPluginCore
{
	/// <summary>
	/// ClassInterfaceType.None exposes no generated class interface, so COM clients reach the
	/// object only through ISSRSPluginCore under this fixed CLSID.
	/// </summary>
	[Guid("E72110F5-E4B7-42e6-94A8-5B1BA893E9C4"), 
	ComVisible(true),
	ClassInterface(ClassInterfaceType.None)]
	
	public class SSRSPluginCoreClass: ISSRSPluginCore
	{
		/// <summary>
		/// Host part used in every service and browser URL built here; it comes from the
		/// "serverlocation" config line.
		/// </summary>
		private string strServerLoc;
		private string strReportServerVirtualDir;
		/// <summary>
		/// Catalog proxy; stays null until InitializeReportingService runs.
		/// </summary>
		private ReportService2005.ReportingService2005 rs;

		/// <summary>
		/// Returned as a short by RunExternalReport so COM callers can test the outcome.
		/// </summary>
		public enum ReportStatus
		{
			ok = 0,
			failed = 1,
			hasparams = 2
		}

		public SSRSPluginCoreClass()
		{
		}

		/// <summary>
		/// Returns false with error text when the file is missing or unreadable, when a matching
		/// line has no '=', or when the proxy cannot be built.
		/// </summary>
		public bool Initialize(out string error)
		{
			bool retval = false;
			error = "";
			try
			{
				DirectoryInfo dirInfo = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
				string confPath = dirInfo.FullName;
				confPath = Path.Combine(confPath, "serverreports", "ttplugin.conf");
				using StreamReader sr = new StreamReader(confPath);
				string line = sr.ReadLine();
				while(line != null)
				{
					// Matching is by prefix, and a later matching line overwrites an earlier one.
					if(line.StartsWith("serverlocation"))
					{
						string[] value = line.Split('=');
						// Only the text between the first and second '=' is kept and trimmed, so
						// "serverlocation = host:80" yields "host:80".
						strServerLoc = value[1].Trim();
					}
					else if(line.StartsWith("reportserver_virtualdir"))
					{
						string[] value = line.Split('=');
						strReportServerVirtualDir = value[1].Trim();
					}
					line = sr.ReadLine();
				}
				// Runs only after the whole file is read, so the URL uses the final values of both
				// fields.
				retval = InitializeReportingService();
				if(retval == false)
				{
					error = "An error occurred intializing reporting service, IIS or the web service may not be running.";
				}
				sr.Close();
			}
			catch(Exception e)
			{
				error = e.Message;
			}
			return retval;
		}

		private bool InitializeReportingService()
		{
			bool retval = false;
			try
			{
				rs = new ReportService2005.ReportingService2005();
				rs.Credentials = System.Net.CredentialCache.DefaultCredentials;
				rs.Url = "http://" + strServerLoc + "/" + strReportServerVirtualDir + "/reportservice2005.asmx";
				retval = true;
			}
			catch(Exception) {}

			return retval;
		}

		/// <summary>
		/// Concatenates one reportinfo element per catalog item of type Report, with no enclosing
		/// root element.
		/// </summary>
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public string PopulateReportList(out string error)
		{
			// Starts as null, and += treats null as empty, so a catalog with no reports returns
			// null rather than "".
			string retxml = null;
			error = "";
			if(rs == null)
			{
				error = "Reporting service is not initialized properly.";
				return null;
			}
			try
			{
				// Recursive listing from the root, so reports in every folder are included.
				CatalogItem[] items = rs.ListChildren("/", true);
				for(int i = 0; i < items.Length; i++)
				{
					CatalogItem catitem = items[i];
					if(catitem.Type == ItemTypeEnum.Report)
					{
						retxml += "<reportinfo>";
						retxml += "<id>";
						retxml += catitem.ID;
						retxml += "</id>";
						retxml += "<originalName>";
						retxml += System.Security.SecurityElement.Escape(catitem.Name);
						retxml += "</originalName>";
						retxml += "<title>";
						retxml += "";
						retxml += "</title>";
						retxml += "<additional-info>";
						retxml += "Description: ";
						retxml += System.Security.SecurityElement.Escape(catitem.Description);
						retxml += "\nModified Date: ";
						// Short date and time strings follow the current culture of the process.
						retxml += catitem.ModifiedDate.ToShortDateString();
						retxml += " ";
						retxml += catitem.ModifiedDate.ToShortTimeString();
						retxml += "\nModified By: ";
						retxml += catitem.ModifiedBy;
						retxml += "\nCreation Date: ";
						retxml += catitem.CreationDate.ToShortDateString();
						retxml += " ";
						retxml += catitem.CreationDate.ToShortTimeString();
						retxml += "\nCreated By: ";
						retxml += catitem.CreatedBy;
						retxml += "</additional-info>";
						retxml += "</reportinfo>";
					}
				}
			}
			catch(Exception e)
			{
				// XML built before the failure is still returned alongside the error.
				error = e.Message;
			}
			return retxml;
		}

		/// <summary>
		/// Id 3 is not offered; every id listed here must also be known to GetReportFormatTypeForID
		/// for RunExternalReport to succeed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public string GetReportFormatTypes()
		{
			string retxml = "";
			retxml += SetReportFormatType("1", "MHTML");
			retxml += SetReportFormatType("2", "HTML4.0");
			retxml += SetReportFormatType("4", "XML");
			retxml += SetReportFormatType("5", "CSV");
			retxml += SetReportFormatType("6", "PDF");
			retxml += SetReportFormatType("7", "EXCEL");
			retxml += SetReportFormatType("8", "TIFF");
			retxml += SetReportFormatType("9", "BMP");
			retxml += SetReportFormatType("10", "EMF");
			retxml += SetReportFormatType("11", "GIF");
			retxml += SetReportFormatType("12", "JPEG");
			retxml += SetReportFormatType("13", "PNG");
			return retxml;
		}

		private string SetReportFormatType(string id, string desc)
		{
			string retval = "<outputFormat>";
			retval =  retval + "<id>" + id + "</id>";
			retval =  retval + "<description>" + desc + "</description>";
			retval += "</outputFormat>";
			return retval;
		}

		/// <summary>
		/// Only image ids 9 to 13 get an OutputFormat element; every other id, including 8, gets
		/// just the disabled toolbar, leaving the image renderer on its default.
		/// </summary>
		private string GetOutputFormatDeviceSetting(int reportOutputTypeId)
		{
			string deviceInfo = "<DeviceInfo><Toolbar>False</Toolbar>";
			switch(reportOutputTypeId)
			{
				case 9:
					deviceInfo += "<OutputFormat>BMP</OutputFormat>";
					break;
				case 10:
					deviceInfo += "<OutputFormat>EMF</OutputFormat>";
					break;
				case 11:
					deviceInfo += "<OutputFormat>GIF</OutputFormat>";
					break;
				case 12:
					deviceInfo += "<OutputFormat>JPEG</OutputFormat>";
					break;
				case 13:
					deviceInfo += "<OutputFormat>PNG</OutputFormat>";
					break;
			}
			deviceInfo += "</DeviceInfo>";
			return deviceInfo;
		}

		/// <summary>
		/// Renders the report to a new temp file and returns its path in outputfile; the caller
		/// owns that file.
		/// </summary>
		public short RunExternalReport(string reportID, int reportOutputTypeId, string project, out string outputfile, out string error)
		{
			outputfile = "";
			error = "";
			short retval = (short)ReportStatus.ok;
			if(rs == null)
			{
				retval = (short)ReportStatus.failed;
				error = "Reporting service is not initialized properly.";
				return retval;
			}
			try
			{
				CatalogItem selectedReport = null;
				// Any service error text placed in error here is replaced by the "no report"
				// message below.
				if(GetReportDefinition(reportID, out selectedReport, out error))
				{
					ReportExecutionService2005.ReportExecutionService rsExec = new ReportExecutionService2005.ReportExecutionService();
					rsExec.Credentials = System.Net.CredentialCache.DefaultCredentials;
					rsExec.Url = "http://" + strServerLoc + "/" + strReportServerVirtualDir + "/ReportExecution2005.asmx";
					string selectedRenderFormat, outputFormatString;
					// Ids below 8 use the format name as the renderer, while 8 and above render as
					// IMAGE; for example, 6 renders "PDF" into a .pdf file, and 12 renders "IMAGE"
					// with JPEG device info into a .jpeg file.
					if(reportOutputTypeId < 8)
					{
						selectedRenderFormat = GetReportFormatTypeForID(reportOutputTypeId);
						outputFormatString = selectedRenderFormat;
					}
					else
					{ 
						selectedRenderFormat = "IMAGE" ;
						outputFormatString = GetReportFormatTypeForID(reportOutputTypeId);
					}

					string deviceInfo = GetOutputFormatDeviceSetting(reportOutputTypeId);
					string extension, encoding, mimeType;
					ReportExecutionService2005.Warning[] warnings = null;
					string[] streamIDs = null;
					string historyID = null;
					bool forRendering = false;
					ReportService2005.ParameterValue[] values = null;
					ReportService2005.DataSourceCredentials[] dataSourceCredentials = null;
					ReportService2005.ReportParameter[] reportParameters = null;
					// Fetches parameter definitions only, with no values and no history, so
					// defaults are not resolved for rendering.
					reportParameters = rs.GetReportParameters(selectedReport.Path, historyID, forRendering, values, dataSourceCredentials);
					ReportExecutionService2005.ParameterValue[] reportParam = new SSRSPluginCore.ReportExecutionService2005.ParameterValue[1];
					bool hasParams = false;
					// A report is rendered only if it has no parameters or exactly one named
					// "Project Name", which is filled from project; any other parameter set
					// returns hasparams without rendering.
					if(reportParameters.Length == 1)
					{
						ReportService2005.ReportParameter reportParam1 = reportParameters[0];
						if(reportParam1.Name == "Project Name")
						{
							reportParam[0] = new ReportExecutionService2005.ParameterValue();
							reportParam[0].Name = "Project Name";
							reportParam[0].Value = project;
							hasParams = true;
						}
					}
					if(reportParameters.Length == 0 || hasParams == true)
					{
						// The header is attached before LoadReport so the execution session it
						// starts carries over to SetExecutionParameters and Render.
						ReportExecutionService2005.ExecutionHeader execHeader = new ReportExecutionService2005.ExecutionHeader();
						rsExec.ExecutionHeaderValue = execHeader;
						ReportExecutionService2005.ExecutionInfo execInfo = rsExec.LoadReport(selectedReport.Path, historyID);
						if(hasParams)
							rsExec.SetExecutionParameters(reportParam, "en-us");
						byte[] results = rsExec.Render(selectedRenderFormat, deviceInfo, out extension, out encoding, out mimeType, out warnings, out streamIDs);
						execInfo = rsExec.GetExecutionInfo();
						// GetTempFileName creates an empty file, which is renamed by appending the
						// extension (for example "tmp1A.tmp" becomes "tmp1A.tmp.pdf") before the
						// rendered bytes are appended to it.
						string tmpFilename = Path.GetTempFileName();
						// An id with no format name, such as 3, gives null here, and the null
						// format ends in the catch block with status failed.
						string outputFilename = tmpFilename + "." + GetExtensionForReportFormatType(outputFormatString);
						File.Move(tmpFilename, outputFilename);
						using FileStream reportOutput = new FileStream(outputFilename, FileMode.Append, FileAccess.Write);
						reportOutput.Write(results, 0, results.Length);
						outputfile = reportOutput.Name;
						reportOutput.Close();
					}
					else
					{
						retval = (short)ReportStatus.hasparams;
						error = "This report has parameters.";
					}
				}
				else
				{
					retval = (short)ReportStatus.failed;
					error = "There is no report with report ID: " + reportID;
				}
			}
			catch(Exception e)
			{
				retval = (short)ReportStatus.failed;
				error = e.Message;
			}
			return retval;
		}

		/// <summary>
		/// Ids 3, 0, negatives and anything above 13 map to null.
		/// </summary>
		private string GetReportFormatTypeForID(int reportOutputTypeId)
		{
			string retval;
			switch(reportOutputTypeId)
			{
				case 1:
					retval = "MHTML";
					break;
				case 2:
					retval = "HTML4.0";
					break;
				case 4:
					retval = "XML";
					break;
				case 5:
					retval = "CSV";
					break;
				case 6:
					retval = "PDF";
					break;
				case 7:
					retval = "EXCEL";
					break;
				case 8:
					retval = "TIFF";
					break;
				case 9:
					retval = "BMP";
					break;
				case 10:
					retval = "EMF";
					break;
				case 11:
					retval = "GIF";
					break;
				case 12:
					retval = "JPEG";
					break;
				case 13:
					retval = "PNG";
					break;
				default:
					retval = null;
					break;
			}
			return retval;
		}

		/// <summary>
		/// Comparisons are exact and case sensitive; EXCEL maps to "xls", and an unknown non-null
		/// name gives "", producing a file name ending in ".".
		/// </summary>
		private string GetExtensionForReportFormatType(string formatType)
		{
			string extension = "";
			if(formatType.Equals("MHTML"))
			{
				extension = "mhtml";
			}
			else if(formatType.Equals("HTML4.0"))
			{
				extension = "html";
			}
			else if(formatType.Equals("XML"))
			{
				extension = "xml";
			}
			else if(formatType.Equals("CSV"))
			{
				extension = "csv";
			}
			else if(formatType.Equals("PDF"))
			{
				extension = "pdf";
			}
			else if(formatType.Equals("EXCEL"))
			{
				extension = "xls";
			}
			else if(formatType.Equals("TIFF"))
			{
				extension = "tiff";
			}
			else if (formatType.Equals("BMP"))
			{
				extension = "bmp";
			}
			else if (formatType.Equals("EMF"))
			{
				extension = "emf";
			}
			else if (formatType.Equals("GIF"))
			{
				extension = "gif";
			}
			else if (formatType.Equals("JPEG"))
			{
				extension = "jpeg";
			}
			else if (formatType.Equals("PNG"))
			{
				extension = "png";
			}
			return extension;
		}

		/// <summary>
		/// Lists the whole catalog on every call and compares IDs exactly; any item type can match,
		/// and with several matches the last one is kept.
		/// </summary>
		private bool GetReportDefinition(string reportID, out CatalogItem outReportDef, out string error)
		{
			bool retval = false;
			outReportDef = null;
			error = "";
			try
			{
				CatalogItem[] items = rs.ListChildren("/", true);
				for(int i = 0; i < items.Length; i++)
				{
					CatalogItem catitem = items[i];
					if(catitem.ID == reportID)
					{
						outReportDef = catitem;
						retval = true;
					}
				}
			}
			catch(Exception e)
			{
				error = e.Message;
			}
			return retval;
		}

		/// <summary>
		/// Reads the command by string search, not by an XML parser, returning null when not
		/// initialized or when the commandname tags are missing, and "" on later failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public string ExecuteClientCmd([MarshalAs(UnmanagedType.LPWStr)]string command, [MarshalAs(UnmanagedType.LPWStr)] out string error)
		{
			error = "";
			string retval = "";
			if(rs == null)
			{
				error = "Reporting service is not initialized properly.";
				return null;
			}
			try
			{
				//Validate command.
				int startTagPos = command.IndexOf("<commandname>");
				int endTagPos = command.IndexOf("</commandname>");
				if(startTagPos == -1 || endTagPos == -1)
				{
					error = "Invalid command.";
					return null;
				}

				string tagId = "<commandname>";

				int commandStartVal = startTagPos + tagId.Length;

				// For "<commandname> RunExternalEditor </commandname><reportid>abc</reportid>",
				// commandVal becomes "RunExternalEditor" and reportID becomes "abc".
				string commandVal = command.Substring(commandStartVal, (endTagPos - commandStartVal));

				commandVal = commandVal.Trim();

				startTagPos = command.IndexOf("<reportid>");
				endTagPos = command.IndexOf("</reportid>");
				//Get the ID.
				tagId = "<reportid>";

				// Without reportid tags both positions are -1, so the start is 9 and the length is
				// -10; Substring then throws, and the catch returns "" with that error message.
				int reportIDStartVal = startTagPos + tagId.Length;

				string reportID = command.Substring(reportIDStartVal, (endTagPos - reportIDStartVal));

				reportID = reportID.Trim();

				CatalogItem selectedReport;
				// An empty id opens the report builder without a report; with a found report, the
				// editor URL appends the report path as the query.
				if(reportID == "" && commandVal == "RunExternalEditor")
				{
					retval = "http://" + strServerLoc + "/" + strReportServerVirtualDir + "/reportbuilder/reportbuilder.application";
				}
				else if(GetReportDefinition(reportID, out selectedReport, out error))
				{
					if(commandVal == "RunExternalEditor")
					{
						retval = "http://" + strServerLoc + "/" + strReportServerVirtualDir + "/reportbuilder/reportbuilder.application?" + selectedReport.Path;
					}
					else if(commandVal == "RunReportWithParams")
					{
						// Any other command name with a found report returns "" and an empty
						// error.
						retval = "http://" + strServerLoc + "/" + strReportServerVirtualDir + "?" + selectedReport.Path;
					}
				}
				else
				{
					error = "There is no report with report ID: " + reportID;
				}
			}
			catch(Exception e)
			{
				error = e.Message;
			}
			return retval;
		}

	}
}
