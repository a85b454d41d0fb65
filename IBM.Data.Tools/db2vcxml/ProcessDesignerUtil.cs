using System;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Summary description for ProcessDesignerUtil.
    /// </summary>
    public class ProcessDesignerUtil
    {
        public ProcessDesignerUtil()
		{
		}
    } //end ProcessDesignerUtil

    /// <summary>
    /// Payload handed to designer listeners: the designer's XML and its code text, both fixed once
    /// constructed.
    /// </summary>
    public class ProcessDesignerEventArgs : EventArgs
    {
        public readonly string DesignerXml;
        public readonly string DesignerCode;
        
        public ProcessDesignerEventArgs(string designerXml, string designerCode)
        {
            this.DesignerXml = designerXml;
            this.DesignerCode = designerCode;
        }
    }

    

    // Note that there may be at most one ProcessDesignerListener per designer,
    // otherwise multiple designer invocations will occur from a single design button click.
    // Because the designers share the semantics of the CtlCommand mechanism, use of 
    // multiple designer listeners will also result in multiple simultaneously-active
    // designer dialogs, which will most definitely lead to confusion.
    // Therefore, as this class is currently implemented, more than one registration of this
    // listener will produce unacceptable designer behavior.
    public class ProcessDesignerListenerBase
    {
        public virtual void ProcessDesigner(object sender, 
                                            ProcessDesignerEventArgs eventData)
        {
        }
    }

    /// <summary>
    /// CancelDesigner is a no-op here; subclasses override it to react when a designer is
    /// cancelled.
    /// </summary>
    public class CancelDesignerListenerBase
    {
        public virtual void CancelDesigner(object sender, System.EventArgs eventData)
        {
        }
    }
}
