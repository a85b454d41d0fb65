namespace IBM.Data.Tools.Widgets
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;	


	internal class GridAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
	{
		public GridAccessibleObject(GridControlWidget owner): base((Control)owner)
		{
			
		}
		
		/// <summary>
		/// Builds text such as "Orders Name Row 3 value Smith" from the caption, column header, row
		/// number and cell value.
		/// </summary>
		private string getAccessibleName()
		{
			string nameStr = null ; string valueStr = "";

			try
			{
				string gridName = null;
	
				gridName = ((GridControlWidget)this.Owner).GridCaption;

				nameStr = ((GridControlWidget)this.Owner).Grid[0,((GridControlWidget)this.Owner).Grid.Col].ToString();
				// ToString on an empty cell throws, which sends control to the catch block below.
				valueStr = ((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col].ToString();

				if (valueStr == null)
					valueStr = "";

				if (nameStr == null)
					nameStr = "No Header";

				// Boolean columns are read out as "Checked" or "Unchecked" rather than True or
				// False.
				if (((GridControlWidget)this.Owner).Grid.Cols[((GridControlWidget)this.Owner).Grid.Col].DataType == typeof(System.Boolean))
				{
					bool isCheck = (bool)((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col];
					if (isCheck)
							valueStr = "Checked";
					else
							valueStr = "Unchecked";
				}

				if (gridName != null && gridName.Length != 0)
					nameStr = gridName + ' ' + nameStr; 

				nameStr = nameStr + " Row " + ((GridControlWidget)this.Owner).Grid.Row.ToString() + " value " + valueStr;


			}
			catch (System.Exception)
			{
				// On any failure the header and caption are dropped, keeping only the row and any
				// value already read.
				nameStr = " Row " + ((GridControlWidget)this.Owner).Grid.Row.ToString() + " value " + valueStr; 
			}

			return nameStr;
		}

		public override string DefaultAction
		{
			get
			{
				return "Press Spacebar";
			}

		}


		public override string Value
		{
			get
			{
				// Unlike the Name, this throws when the current cell is empty.
				return ((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col].ToString();
			}
			set
			{
				base.Value = value;
			}
		}

		public override string Description
		{
			get
			{
				return this.Owner.AccessibleDescription;
			}

		}

		public override string Name
		{
			get
			{
				return getAccessibleName();
			}
			set
			{

				base.Name = value;
			}
		}


		/// <summary>
		/// Reading the Role also pushes the current cell's name and role onto the grid, so screen
		/// readers announce the cell that has focus.
		/// </summary>
		public override AccessibleRole Role
		{
			get
			{

				((GridControlWidget)this.Owner).Grid.AccessibleName = getAccessibleName();
				((GridControlWidget)this.Owner).Grid.AccessibleRole = AccessibleRole.Cell;
				this.Value = ((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col].ToString();
				
				return AccessibleRole.Cell;
			}

		}


	}
}
