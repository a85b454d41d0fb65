// Stand-in for MindFusion Diagramming's ControlNode (MindFusion.Diagramming.WinForms): a node
// whose area is taken by a Windows Forms control, laid over the view where the node lies.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms
{
	public class ControlNode : DiagramNode
	{
		private readonly Control control;

		/// <summary>A node hosting a new control of the view's DefaultControlType.</summary>
		public ControlNode(DiagramView view) : base(new RectangleF(0, 0, 30, 20))
		{
			Type type = view.DefaultControlType ?? typeof(Button);
			control = (Control) Activator.CreateInstance(type);
		}

		public Control Control
		{
			get { return control; }
		}

		internal override void Draw(Graphics g, Viewport v)
		{
			// The control draws itself; the node only keeps the area behind it clear.
			v.Fill(g, Brush, SystemColors.Window, v.ToView(Bounds));
		}
	}
}
