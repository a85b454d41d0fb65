/*
 * Finds where the extension tooling is installed, using the Visual Studio registry hive, and loads
 * XML metadata from assembly resources. The three location properties compute their paths once and
 * cache them; each path starts from the Codebase value of the package's registry key. The VSNet
 * path is built from the install path. The registry-file lookup may first get the registry root
 * from a DTE instance and store it in VSServiceProvider, where later lookups read it.
 * fixTemplateToInstance rebuilds a two-level template document, resolving names and values through
 * fixNLSId, which replaces "NLS:"-prefixed ids with localized strings.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using System.IO;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.Extension.Common
{
	public class ExtensionUtil
	{
		#region Local fields
		/// <summary>
		/// Tools location from registry.
		/// </summary>
		private static string toolsLocation;

		/// <summary>
		/// Tools location from registry, where the VSNet extenions are installed
		/// </summary>
		private static string toolsVSNetLocation;

		/// <summary>
		/// Tools location from registry, where the VSNet extenions registry file (AddinsReg.xml) is installed
		/// </summary>
		private static string toolsRegFileLocation;
		#endregion Local fields

		#region Constructors
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// Returns the install location for the extensions.
		/// </summary>
		static public string ToolsLocation
		{
			get
			{
				// A null or empty cached value triggers the lookup again. The lookup throws
				// ExtensionException when no location is found, so nothing is cached on failure.
				if (toolsLocation==null || toolsLocation.Length==0)
				{
					//call internal expensive retrieval of the location
					toolsLocation = GetIBMVSToolsInstallLocation();
				}
				return toolsLocation;
			}
		}

		/// <summary>
		/// Returns the install location for the VSNet extensions.
		/// </summary>
		static public string ToolsVSNetLocation
		{
			get
			{
				// The lookup reads the registry again through GetIBMVSToolsInstallLocation rather
				// than reusing the cached ToolsLocation. Its exceptions reach the caller.
				if (toolsVSNetLocation==null || toolsVSNetLocation.Length==0)
					toolsVSNetLocation = GetIBMVSToolsVSNetInstallLocation();
				return toolsVSNetLocation;
			}
		}

		/// <summary>
		/// Returns the install location for the regfile of the VSNet extensions
		/// </summary>
		static internal string ToolsRegFileLocation
		{
			get
			{
				// The lookup swallows its own errors and can return null, so a failed lookup is
				// retried on every access.
				if (toolsRegFileLocation==null || toolsRegFileLocation.Length==0)
					toolsRegFileLocation = GetIBMVSToolsRegFileInstallLocation();
				return toolsRegFileLocation;
			}
		}
		#endregion Public Properties
		
		#region Public Methods
		#region MetaDataUtil
		#region Public Static Methods

		/// <summary>
		/// Retrieves <code> System.Xml.XPath.XPathDocument</code> for the key.
		/// </summary>
		/// <param name="assembly">Assembly name.</param>
		/// <param name="resourceName">Resource name.</param>
		/// <returns><code>System.Xml.XPath.XPathDocument</code>.</returns>
		/// <exception cref="System.ArgumentException">
		/// If the passed parameters are null or empty.
		/// </exception>
		public static XPathDocument GetMetaData(Assembly assembly, string resourceName)
		{
			if (assembly == null || resourceName == null || resourceName.Length == 0)
			{
				throw new System.ArgumentException("GetMetaData");
			}
			
			// resourceName is the resource base name, for example "A.B.Meta". The string key is
			// the text after its last dot, so "A.B.Meta" gives the key "Meta". A name with no dot
			// gives LastIndexOf -1, start 0, and the whole name is used as the key.
			ResourceManager _rm = new ResourceManager(resourceName, assembly);
			string xml = _rm.GetString(resourceName.Substring(resourceName.LastIndexOf('.')+1, resourceName.Length - (resourceName.LastIndexOf('.')+1)));
			// XPathDocument's string constructor reads its argument as a URI to load. The resource
			// value must therefore be a location, not inline XML text. Failures here are not
			// wrapped.
			return new XPathDocument(xml);
		}

		/// <summary>
		/// Retrieves a metadata child document.
		/// </summary>
		/// <returns><code>System.Xml.XPath.XPathDocument</code></returns>
		/// <exception cref="System.ArgumentException">
		/// If the passed parameters are null or empty.
		/// </exception>
		public static XPathDocument GetMetaDataStringResource(Assembly assembly, string resourceName, string key)
		{
			if (assembly == null || resourceName == null || resourceName.Length == 0 || key == null || key.Length == 0)
			{
				throw new System.ArgumentException("GetMetaData");
			}
			XPathDocument doc = null;
			try
			{
				// Everything in this try, including the "Nothing found" exception thrown below, is
				// caught and rethrown as "No resource found", with the original exception as the
				// inner exception.
				ResourceManager _rm = new ResourceManager(resourceName, assembly);
				string xml = _rm.GetString(key);
			
				if (xml==null || xml.Length==0)
				{
					throw new ExtensionResourceException("Nothing found at resource: " + resourceName + ".res, string: " + key);
				}
				doc = new XPathDocument(xml);
			}
			catch (Exception ex)
			{
					throw new ExtensionResourceException("No resource found:" + resourceName + ".res, string: " + key, ex);
			}
			if (doc==null)
			{
				throw new ExtensionResourceException("Invalid resource at: " + resourceName + ".res, string: " + key);
			}
			return doc;
		}

		/// <summary>
		/// Retrieves a metadata child document.
		/// </summary>
		/// <returns><code>System.Xml.XPath.XPathDocument</code></returns>
		/// <exception cref="System.ArgumentException">
		/// If the passed parameters are null or empty.
		/// </exception>
		public static XPathDocument GetMetaData(Assembly assembly, string resourceName, string key)
		{
			XPathDocument doc = null;
			if (assembly == null || resourceName == null || resourceName.Length == 0 || key == null || key.Length == 0)
			{
				throw new System.ArgumentException("GetMetaData");
			}
			try
			{
				ResourceManager _rm = new ResourceManager(resourceName, assembly);
				// GetObject is cast to string. A non-string resource raises InvalidCastException,
				// which the catch wraps like any other failure. This differs from
				// GetMetaDataStringResource, which uses GetString.
				string xml = (string)_rm.GetObject(key);
			
				if (xml==null || xml.Length==0)
				{
					throw new ExtensionResourceException("Nothing found at resource: " + resourceName + ".res, string: " + key);
				}
				doc = new XPathDocument(xml);
			}
			catch (Exception ex)
			{
				throw new ExtensionResourceException("No resource found:" + resourceName + ".res, string: " + key, ex);
			}
			if (doc==null)
			{
				throw new ExtensionResourceException("Invalid resource at: " + resourceName + ".res, string: " + key);
			}
			return doc;
		}

		/// <summary>
		/// Retrieves a specific metadata string
		/// </summary>
		/// <returns><code>System.String</code></returns>
		/// <exception cref="System.ArgumentException">
		/// If the passed parameters are null or empty.
		/// </exception>
		public static string GetMetaDataAsStr(Assembly assembly, string resourceName, string key)
		{
			string metadata = null;
			if (assembly == null || resourceName == null || resourceName.Length == 0 || key == null || key.Length == 0)
			{
				throw new System.ArgumentException("GetMetaDataAsStr");
			}
			try
			{
				// Get the value
				ResourceManager _rm = new ResourceManager(resourceName, assembly);
				metadata = (string)_rm.GetObject(key);
			}
			catch (Exception ex)
			{
				throw new ExtensionResourceException("No resource found:" + resourceName + ".res, string: " + key, ex);
			}
			// This check sits outside the try, so an empty or missing value throws "Nothing found"
			// directly instead of being wrapped as "No resource found".
			if (metadata==null || metadata.Length==0)
			{
				throw new ExtensionResourceException("Nothing found at resource: " + resourceName + ".res, string: " + key);
			}
			return metadata;
		}

		#endregion Public Static Methods

		#region Private Static Methods
		/// <summary>
		/// Method to get the extensions install root
		/// </summary>
		/// <returns></returns>
		private static string GetIBMVSToolsInstallLocation()
		{
			VSTrace.InitializeTrace();
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);
            VsaiDB2Trace.FncEntry((int)VsaiDB2Tracef.GetIBMVSToolsInstallLocation);

            string location = null;

			Microsoft.Win32.RegistryKey rkPackages = null;
			try
			{
				// Uses the root saved in VSServiceProvider when one is set. That root may have
				// been filled in by GetIBMVSToolsRegFileInstallLocation. Otherwise a fixed 10.0
				// hive under HKLM is used.
				if (VSServiceProvider.RegistryRootProductInstall == null ||
					VSServiceProvider.RegistryRootProductInstall.Length == 0)
				{
					#region hardcoded root
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
						"For some reason VSServiceProvider.RegistryRootProductInstall was not set. Using hardcoded 8.0 hive");
					#endregion hardcoded root
					rkPackages = Microsoft.Win32.Registry.LocalMachine.
						OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
				}
				else
				{
					rkPackages = Microsoft.Win32.Registry.LocalMachine.
						OpenSubKey(VSServiceProvider.RegistryRootProductInstall +
						@"\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
				}

				if (rkPackages != null)
				{
					// Codebase is the full path of the package file. Cutting at the last backslash
					// turns "C:\P\V1\bin\pkg.dll" into "C:\P\V1\bin". A missing value makes
					// installLocation null; the exception that follows is caught and traced, and
					// location stays null.
					string installLocation = 	(string)rkPackages.GetValue("Codebase");
					//trim the dir part
					location = installLocation.Substring(0, installLocation.LastIndexOf('\\'));
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
					"GetIBMVSToolsInstallLocation failed" + ex);
                VsaiDB2Trace.FncData((int)VsaiDB2Tracef.GetIBMVSToolsInstallLocation, 1, ex.StackTrace);
            }
			finally
			{
				// The key is closed on every path, including after a caught exception.
				if (rkPackages != null)
					rkPackages.Close();
			}

			// Both a missing registry key and a failed read end here, so callers see a single
			// ExtensionException.
			if (location==null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
					"Could not get tools install location from registry");
                VsaiDB2Trace.FncData((int)VsaiDB2Tracef.GetIBMVSToolsInstallLocation, 2,
                    "Could not get tools install location from registry");
                throw new ExtensionException("Could not get tools install location from registry");
			}

			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceError,
				"Tools location is:" + location);
            VsaiDB2Trace.FncData((int)VsaiDB2Tracef.GetIBMVSToolsInstallLocation, 3,
                 "Tools location is:" + location);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SEIntegrationCommon).TraceInfo);

			return location;
		}

		/// <summary>
		/// Method to retrieve the location where the VSNET extensions are installed
		/// </summary>
		/// <returns></returns>
		private static string GetIBMVSToolsVSNetInstallLocation()
		{
			string vsnetLocation;

			//Location of current product (as localized)
			vsnetLocation = GetIBMVSToolsInstallLocation();

			//obtain location of direct tooling 
			if (vsnetLocation != null && vsnetLocation.Length != 0)
			{
				// Worked example: "C:\P\V1\bin" becomes "C:\P\V1" here. The Substring below keeps
				// everything up to and including the last separator, giving "C:\P\". Appending
				// gives "C:\P\tools\vsnet\vs2010".
				vsnetLocation = System.IO.Path.GetDirectoryName(vsnetLocation);

				//remove version of product we're installing in from the path
				vsnetLocation = vsnetLocation.Substring(0, vsnetLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);

				vsnetLocation += @"tools\vsnet\vs2010";
            }

			return vsnetLocation;

		}
		/// <summary>
		/// Method to retrieve the location where the VSNET extension registry file (AddinsReg.xml) is installed
		/// </summary>
		/// <returns></returns>
		private static string GetIBMVSToolsRegFileInstallLocation()
		{
			string vsnetRegLocation = null;
			Microsoft.Win32.RegistryKey rkPackages = null;
			
			try
			{
				// With no saved root and a cached DteInst, no key is opened and the method returns
				// null. The DTE path below runs only when DteInst is also null.
				if (VSServiceProvider.RegistryRootProductInstall == null || VSServiceProvider.RegistryRootProductInstall.Length == 0)
				{
					if (VSServiceProvider.DteInst == null)
					{
						#region Not initialized, try getting root again
						object obj = null;
						IBM.Data.Tools.db2vstrt.VSIPHelperAccessor vsipHelperAccessor = new IBM.Data.Tools.db2vstrt.VSIPHelperAccessorClass();
						IBM.Data.Tools.db2vstrt.VSIPHelper vsiphelper = 
							vsipHelperAccessor.GetGlobalVSIPHelper();
						obj = vsiphelper.GetDTEInstance();
						
						if(obj != null)
						{
							string root = ((EnvDTE80.DTE2)obj).RegistryRoot;
							// The DTE registry root is stored in shared state. Later calls to
							// GetIBMVSToolsInstallLocation then use this hive instead of the fixed
							// 10.0 fallback.
							VSServiceProvider.RegistryRootProductInstall = root;
							rkPackages = Microsoft.Win32.Registry.LocalMachine.
								OpenSubKey(VSServiceProvider.RegistryRootProductInstall +
								@"\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
						}
						else //DTE is not cached and we couldnt find it with our heuristics, fall back to the 10.0 root
						{
							rkPackages = Microsoft.Win32.Registry.LocalMachine.
								OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
						}		
						#endregion Not initialized, try getting root again
					}
				}
				else
				{
					rkPackages = Microsoft.Win32.Registry.LocalMachine.
						OpenSubKey(VSServiceProvider.RegistryRootProductInstall +
						@"\Packages\{1a1d2d85-ed10-48c5-83cf-b916629793cd}");
				}
					
				if (rkPackages != null)
				{
					string installLocation = (string)rkPackages.GetValue("Codebase");
					//trim the dir part
					vsnetRegLocation = installLocation.Substring(0, installLocation.LastIndexOf('\\'));
					// Codebase "C:\P\V1\bin\pkg.dll" becomes "C:\P\V1\bin" after the trim, then
					// "C:\P\V1" here. The suffix below gives
					// "C:\P\V1\..\tools\vsnet\AddinsReg.xml", which names
					// C:\P\tools\vsnet\AddinsReg.xml.
					vsnetRegLocation = System.IO.Path.GetDirectoryName(vsnetRegLocation);
				}
				if (vsnetRegLocation != null && vsnetRegLocation.Length != 0)
				{
					vsnetRegLocation += @"\..\tools\vsnet\AddinsReg.xml";
				}
			}
			catch 
			{
			}
			finally
			{
				if (rkPackages != null)
					rkPackages.Close();
			}
			

			// Any exception above, including from the DTE lookup or a missing Codebase, is
			// swallowed, and the method returns null.
			return vsnetRegLocation;
		}

		public static bool fixTemplateToInstance(XmlDocument inDoc, out XmlDocument fixedDoc)
		{
			bool retVal = false;

			fixedDoc = new XmlDocument();

			// The declaration uses the encoding reported by _CNLS, or ISO-8859-1 when that is null
			// or empty.
			string encodingStr = _CNLS.getXmlEncoding();
			if	((encodingStr == null) || (encodingStr.Length == 0))
			{
				encodingStr = "ISO-8859-1";
			}

			XmlDeclaration dec = fixedDoc.CreateXmlDeclaration("1.0", encodingStr, "");
			if (dec != null)
			{
				fixedDoc.AppendChild(dec);
			}
			
			// A shallow import copies only the root element, not its children. Its children are
			// rebuilt by the walk below.
			XmlNode root = fixedDoc.ImportNode(inDoc.DocumentElement, false);
			if (root != null)
			{
				fixedDoc.AppendChild(root);
			}

			if ( (fixedDoc != null) && (inDoc != null) )
			{
				XmlNode objectGroup = inDoc.DocumentElement.FirstChild;
				XmlElement newObjectGroup = null;
				string newValue = null;
				// The walk covers exactly two levels: the root's children (groups) and their
				// children (properties). Deeper nodes are not visited.
				while (objectGroup != null)
				{
					XmlAttributeCollection attrCol1 = objectGroup.Attributes;
					foreach (XmlAttribute at1 in attrCol1)
					{
						// The objectpiperpname attribute's resolved value becomes the new
						// element's name, so it must be a valid XML name or CreateElement throws.
						// newObjectGroup is declared outside the loop. Attributes on a group that
						// comes before, or lacks, its own name attribute are added to the group
						// created last.
						if (at1.Name.Equals(UserSettings.objectpiperpname.ToString()))
						{
							if (fixNLSId(at1.Value, out newValue))
							{
								newObjectGroup = fixedDoc.CreateElement(newValue);
								if (newObjectGroup != null)
								{
									root.AppendChild(newObjectGroup);
								}
							}
						}

						if (at1.Name.Equals(UserSettings.objectspiperpname.ToString()))
						{
							// Copied attributes keep their original names; only their values pass
							// through fixNLSId. An attribute is dropped when no group element
							// exists yet.
							if ( (newObjectGroup != null) &&fixNLSId(at1.Value, out newValue) )
							{
								XmlAttribute	attr = fixedDoc.CreateAttribute(at1.Name);
								attr.Value  = newValue;
								newObjectGroup.Attributes.Append(attr);
							}
						}

						if (at1.Name.Equals(UserSettings.optionrpname.ToString()))
						{
							if ( (newObjectGroup != null) &&fixNLSId(at1.Value, out newValue) )
							{
								XmlAttribute	attr = fixedDoc.CreateAttribute(at1.Name);
								attr.Value  = newValue;
								newObjectGroup.Attributes.Append(attr);
							}
						}
					}

					XmlNode objectProp = objectGroup.FirstChild;
					// newObjectProp is reset for each group, but it carries over between sibling
					// properties in the same way as newObjectGroup does between groups.
					XmlElement newObjectProp = null;
					while (objectProp != null)
					{
						XmlAttributeCollection attrCol2 = objectProp.Attributes;
						foreach (XmlAttribute at2 in attrCol2)
						{
							if (at2.Name.Equals(UserSettings.objectpiperpname.ToString()))
							{
								if (fixNLSId(at2.Value, out newValue))
								{
									newObjectProp = fixedDoc.CreateElement(newValue);
									// A property is created but never attached when its group has
									// no element. Its attributes are still set on the detached
									// element.
									if (newObjectProp != null && newObjectGroup != null)
									{
										newObjectGroup.AppendChild(newObjectProp);
									}
								}
							}

							if (at2.Name.Equals(UserSettings.objectspiperpname.ToString()))
							{
								if ( (newObjectProp != null) &&fixNLSId(at2.Value, out newValue) )
								{
									XmlAttribute	attr = fixedDoc.CreateAttribute(at2.Name);
									attr.Value  = newValue;
									newObjectProp.Attributes.Append(attr);
								}
							}

							if (at2.Name.Equals(UserSettings.objecttitlepiperpname.ToString()))
							{
								if ( (newObjectProp != null) &&fixNLSId(at2.Value, out newValue) )
								{
									XmlAttribute	attr = fixedDoc.CreateAttribute(at2.Name);
									attr.Value  = newValue;
									newObjectProp.Attributes.Append(attr);
								}
							}


							if (at2.Name.Equals(UserSettings.valuetitlepiperpname.ToString()))
							{
								if ( (newObjectProp != null) &&fixNLSId(at2.Value, out newValue) )
								{
									XmlAttribute	attr = fixedDoc.CreateAttribute(at2.Name);
									attr.Value  = newValue;
									newObjectProp.Attributes.Append(attr);
								}
							}

							if (at2.Name.Equals(UserSettings.optionrpname.ToString()))
							{
								if ( (newObjectProp != null) &&fixNLSId(at2.Value, out newValue) )
								{
									XmlAttribute	attr = fixedDoc.CreateAttribute(at2.Name);
									attr.Value  = newValue;
									newObjectProp.Attributes.Append(attr);
								}
							}

						}

						objectProp = objectProp.NextSibling;
					}
					objectGroup = objectGroup.NextSibling;
				}
				// Once the walk finishes, the result is true. Exceptions from CreateElement or the
				// attribute loops propagate instead of returning false.
				retVal = true;
			}
			return retVal;
		}


		public static bool fixNLSId(string strToFix, out string fixedStr)
		{
			bool retVal = false;

			// Outcomes: a null input gives false and a null output. Text without the "NLS:" prefix
			// is returned unchanged with true. "NLS:" alone is also returned unchanged, because
			// its id is empty.
			fixedStr = null;

			try
			{
				if (strToFix != null)
				{
					fixedStr = strToFix;
					if (strToFix.StartsWith("NLS:"))
					{
						string strId = strToFix.Substring("NLS:".Length);
						if ( (strId != null) && (strId.Length> 0) )
						{
							// For "NLS:Title", loadString receives "Title". If loadString throws,
							// the result is false, but fixedStr already holds the original text.
							fixedStr = IBM.Data.Tools.Utilities.Common.CNLS.loadString(strId);
						}
					}
					retVal = true;
				}

				
			}
			catch 
			{
				retVal = false;
			}

			return retVal;
		}

		public static bool fixNLSIds(ref XmlDocument userSettingsInstance)
		{
			return true;
		}

		static public bool	InitializeTools()
		{
			bool	retVal = false;
			try
			{
				VSTrace.InitializeTrace();
				// Tracing is initialized before the model. Any exception from either is swallowed
				// and reported as false.
				retVal = Model.InitializeModel();
			}
			catch { }
			return retVal;
		}

		#endregion Private Static Methods 
		#endregion MetaDataUtil 
		#endregion Public Methods
	}
}
