/*
 * Gives the parameter wrapper Visual Basic keywords: ByRef and ByVal are used both to detect the
 * mode in the source text and to display it. The ID is built as "mode name AS type". The base
 * constructor calls the virtual mode detection, so these overrides already apply while the object
 * is being built.
 */
using System;
using EnvDTE;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	public class IBMVSVBParamObject : IBMVSParamObject
	{
		public IBMVSVBParamObject(IBMVSParamAnalyzer param, CodeParameter p, int order) : base(param, p, order)
		{
	
		}
        public override String ID {
            get
            {
                // Uses the type's AsString rather than the full CLR name. For example, a ByRef
                // parameter named total gives "ByRef total AS " followed by that type string.
                return this.DisplayCLRParamMode + " " + this.VSParameter.Name + " AS " + this.VSParameter.Type.AsString;
            }
        }

        public override String REFModifier {
            get
            {
                return CLR_VB_PARAM_MODE_REF;
            }
        }
        public override String OUTModifier {
            get
            {
                return CLR_VB_PARAM_MODE_OUT;
            }
        }
        public override String INModifier
        {
            get
            {
                return CLR_VB_PARAM_MODE_IN;
            }
        }
	    public override String DisplayINParamMode{
		    get {
		              return CLR_VB_PARAM_MODE_IN; 
                    }
	    }
	    public override String DisplayREFParamMode{
		    get {
		              return CLR_VB_PARAM_MODE_REF; 
                    }
	    }
	    public override String DisplayOUTParamMode{
		    get {
		              return CLR_VB_PARAM_MODE_OUT; 
                    }
	    }
	}
}
