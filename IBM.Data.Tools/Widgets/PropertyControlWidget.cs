using System;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// A widget that shows the properties of one object (PropertyClass, usually a
	/// IBM.Data.Tools.Property.UIPropertyClass, which names, describes and enables its own
	/// properties) in a property grid, and tells its listeners when the user edits a value,
	/// selects another property or when another object is shown.
	/// </summary>
	public class PropertyControlWidget : IBMVSWidgetManager
	{
		public delegate void SelectValueEventHandler(object sender, EventArgs e);
		public delegate void SelectObjectEventHandler(object sender, EventArgs e);
		public delegate void SelectIemEventHandler(object sender, EventArgs e);

		/// <summary>
		/// A property's value was changed in the grid.
		/// </summary>
		public event SelectValueEventHandler SelectedItemValueChanged;

		/// <summary>
		/// Another object is shown.
		/// </summary>
		public event SelectObjectEventHandler SelectedObjectChanged;

		/// <summary>
		/// Another property is selected in the grid.
		/// </summary>
		public event SelectIemEventHandler SelectedItemChanged;

		public PropertyGrid PropertyGrid;

		public PropertyControlWidget()
		{
			PropertyGrid = new PropertyGrid();
			SuspendLayout();
			PropertyGrid.Dock = DockStyle.Fill;
			PropertyGrid.ToolbarVisible = false;
			PropertyGrid.HelpVisible = true;
			PropertyGrid.PropertySort = PropertySort.Categorized;
			PropertyGrid.Name = "PropertyGrid";
			PropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
			PropertyGrid.SelectedObjectsChanged += new EventHandler(propertyGrid_SelectedObjectsChanged);
			PropertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(propertyGrid_SelectedGridItemChanged);
			Controls.Add(PropertyGrid);
			Name = "PropertyControlWidget";
			ResumeLayout(false);
		}

		/// <summary>
		/// The object whose properties are shown; null empties the grid.
		/// </summary>
		public object PropertyClass
		{
			get { return PropertyGrid.SelectedObject; }
			set { PropertyGrid.SelectedObject = value; }
		}

		/// <summary>
		/// Reads the shown object's properties again (after the program changed them, or changed
		/// which of them are read-only or visible).
		/// </summary>
		public void RefreshProperty()
		{
			PropertyGrid.Refresh();
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (SelectedItemValueChanged != null)
				SelectedItemValueChanged(this, e);
		}

		private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{
			if (SelectedObjectChanged != null)
				SelectedObjectChanged(this, e);
		}

		private void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, e);
		}
	}
}
