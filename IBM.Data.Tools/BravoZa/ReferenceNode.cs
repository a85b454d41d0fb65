/*
 * Links an origin object to a target object under a label, holding all three as public fields set
 * by the constructor; Initialize keeps the base setup and sets the Kind.
 */
namespace IBM.Data.Tools.BravoZa
{
    using System.Runtime.InteropServices;

    [Guid("27A98744-4A8D-4404-A23C-ADFB013F8751")]
    public class ReferenceNode : DbObject
    {
        public DbObject Origin;
        public DbObject Target;
        public string Label;

        public ReferenceNode(DbObject origin, DbObject target, string label)
        {
            this.Origin = origin;
            this.Target = target;
            this.Label = label;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Kind = DbObject.ObjectKind.Sequence;
        }
    }
}
