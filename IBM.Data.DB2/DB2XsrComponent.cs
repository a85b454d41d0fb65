/*
 * Serves XML Schema imports and includes from an in-memory list of schema components instead of
 * fetching them. DB2XsrComponent holds one schema document's bytes and metadata. DB2Resolver, an
 * XmlUrlResolver, records the base and relative URI on each ResolveUri call, and GetEntity matches
 * them against the schemaLocation of every other component in the list. The first match is
 * returned as a stream over its bytes; with no match, the standard resolver loads the URI. Both
 * overrides need _currentComponent set beforehand.
 */
using System;
using System.IO;	//MemoryStream
using System.Xml;	//XmlResolver

namespace IBM.Data.DB2
{
    /// <summary>
    /// One schema document from the list: its bytes, owning object identity, target namespace,
    /// schemaLocation and a type marker used to detect the primary document.
    /// </summary>
    sealed class DB2XsrComponent
    {
        internal long _objectId;
        internal string _objectSchema;
        internal string _objectName;
        internal string _targetNamespace;
        internal string _schemaLocation;
        internal long _componentId;
        internal byte[] _component;
        internal string _hType;
        /// <summary>
        /// Stays false until ComponentAsStream is read.
        /// </summary>
        internal bool _bConsumed;

        internal DB2XsrComponent(long objectId, string objectSchema, string objectName, string targetNamespace,
                                 string schemaLocation, long componentId, byte[] component, string hType)
        {
            _objectId = objectId;
            _objectSchema = objectSchema;
            _objectName = objectName;
            _targetNamespace = targetNamespace;
            _schemaLocation = schemaLocation;
            _componentId = componentId;
            _component = component;
            _hType = hType;
            _bConsumed = false;
        }

        //GetEntity returns ComponentAsStream, a memory stream to be read in when validating the types of the xml object.
        public Stream ComponentAsStream
        {
        	get
        	{
	        	_bConsumed = true;
	            // Each read wraps the stored array in a fresh MemoryStream positioned at zero, so
	            // repeated reads each start from the beginning.
	            return new MemoryStream(_component);
	        }
        }

        /// <summary>
        /// Returns true if this component is the primary XML Schema document.
        /// </summary>
        public bool IsPrimaryDoc()
        {
            if (_hType != null)
            {
                // Only a leading "P" counts, and the check is case-sensitive, so "PRIMARY" gives
                // true and "p" gives false; a null marker gives false.
                if (_hType.StartsWith("P"))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Prints the XsrComponent object for debugging purposes.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Null fields show up as empty text between the separators.
            sb.Append(_hType + ", " + _objectId + "," + _objectSchema + "," + _objectName +
                                 ", " + _targetNamespace + ", " + _schemaLocation);

            return sb.ToString();
        }
    }
    
    sealed class DB2Resolver : System.Xml.XmlUrlResolver
    {
        private System.Collections.Generic.List<DB2XsrComponent> _xsrComponentList = null;
        /// <summary>
        /// Identifies the schema being processed; GetEntity skips the entry with its _componentId,
        /// and both overrides throw while it is null.
        /// </summary>
        internal DB2XsrComponent _currentComponent = null;
        internal Uri _currentBaseUri = null;
        internal string _currentRelativeUriString = null;

        internal DB2Resolver(System.Collections.Generic.List<DB2XsrComponent> xsrComponentList)
        {
            _xsrComponentList = xsrComponentList;
        }
        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
	        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
	        ulong dotnetTraceLevel = 0;
	        if (bTrace)
	        {
		        DB2Trace.PDEntry(446825733u);        //probe
	        }
            if (_currentComponent == null)
            {
                throw ADP.ArgumentNull("Current Component");
            }
            // The raw relative string is kept because GetEntity later compares it, unresolved,
            // against each component's schemaLocation.
            _currentBaseUri = baseUri;
            _currentRelativeUriString = relativeUri;

            if (bTrace)
            {
                DB2Trace.PDExit(446825733u, 0, dotnetTraceLevel);
            }
            // Recording has no effect on the result; the standard resolver still builds the
            // absolute URI.
            return base.ResolveUri(baseUri, relativeUri);
        }
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
	        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
	        ulong dotnetTraceLevel = 0;
	        if (bTrace)
	        {
		        DB2Trace.PDEntry(446825732u);        //probe
	        }
            if (_currentComponent == null)
            {
                throw ADP.ArgumentNull("Current Component");
            }
            if (_xsrComponentList == null)
            {
                throw ADP.ArgumentNull("xsrComponentList");
            }

            //Find the components with a schemaLocation is absoluteUri
            short found = 0;
            foreach (DB2XsrComponent currentXsr in _xsrComponentList)
            {
                // Matching on _componentId keeps a schema from resolving to itself.
                if (currentXsr._componentId == _currentComponent._componentId)
                {
                    //found the currentComponent, skip it
                    continue;
                }

                if (bTrace)
                {
                    DB2Trace.PDData1(446825733u, 10u, 6u, 0, currentXsr._schemaLocation); //input                                        
                }

                //See if we can resolve the second schema with respect to the absoluteURI.
                if (String.Compare(currentXsr._schemaLocation, absoluteUri.AbsoluteUri, false) == 0)
                {
                	if (bTrace)
                	{
	                	dotnetTraceLevel |= 0x1;
	                }
                    found = 1;
                }
                else if (String.Compare(currentXsr._schemaLocation, _currentRelativeUriString, false) == 0)
                {
                	if (bTrace)
                	{
	                	dotnetTraceLevel |= 0x2;
	                }
                    found = 2;
                }
                else
                {
                    //try to resolve the uri relative to the currentComponent.
                    String currentDoc = _currentComponent._schemaLocation;
                    int lastSlash = currentDoc.LastIndexOf("/");
                    Uri currentDocUri;
                    Uri resolvedUri = (lastSlash >= 0 && Uri.TryCreate(currentDoc.Substring(0, lastSlash + 1), UriKind.Absolute, out currentDocUri))
                                      ? base.ResolveUri(currentDocUri, _currentRelativeUriString) : null;
                    if (resolvedUri != null && String.Compare(currentXsr._schemaLocation, resolvedUri.AbsoluteUri, true) == 0)
                    {
                    	if (bTrace)
                    	{
	                    	dotnetTraceLevel |= 0x4;
	                    }
                        found = 3;
                    }
                }

                //Either relative or absolute uri is the same as the schemaLocation of an imported schema
                if (found > 0)
                {
	                if (bTrace)
	                {
		                DB2Trace.PDExit(446825732u, 0, dotnetTraceLevel);
		            }
                    // The list is walked in order, so the first matching component wins and later
                    // entries with the same location are never returned.
                    return currentXsr.ComponentAsStream;
                }
            }

            //Couldn't resolve the absoluteUri with respect to the current schema. Do default action.
	        if (bTrace)
	        {
		        DB2Trace.PDExit(446825732u, 0, dotnetTraceLevel);
		    }
            // No component matched, so the standard resolver loads absoluteUri itself.
            return base.GetEntity(absoluteUri, role, ofObjectToReturn);
        }

  }

}
