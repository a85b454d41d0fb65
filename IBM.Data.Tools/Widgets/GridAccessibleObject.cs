/*
 * Exposes the current cell of a GridControlWidget's grid to accessibility clients, describing it
 * by caption, column header, row number and cell value. Name builds this text through
 * getAccessibleName. Reading Role also pushes that text and the Cell role onto the inner grid
 * before it answers.
 */
namespace IBM.Data.Tools.Widgets
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;	


	internal class GridAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
	{
		public GridAccessibleObject(GridControlWidget owner): base(owner)
		{
			
		}
		
		/// <summary>
		/// Builds "[caption ]header Row n value v", taking the header from row 0 of the current
		/// column; e.g. caption "Orders", header "Qty" and row 3 holding 5 give "Orders Qty Row 3
		/// value 5".
		/// </summary>
		private string getAccessibleName()
		{
			string nameStr = null ; string valueStr = "";

			try
			{
				string gridName = null;
	
				gridName = ((GridControlWidget)this.Owner).GridCaption;

				object header = ((GridControlWidget)this.Owner).Grid[0,((GridControlWidget)this.Owner).Grid.Col];
				nameStr = header == null ? null : header.ToString();
				// An empty cell is read as empty text.
				valueStr = Convert.ToString(((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col]);

				if (valueStr == null)
					valueStr = "";

				if (nameStr == null)
					nameStr = "No Header";

				// Boolean columns are read out as "Checked" or "Unchecked" rather than True or
				// False; an empty cell keeps its empty text.
				object check = ((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col];
				// Both tests are needed: the column's declared type must be Boolean and the stored
				// value must really be a bool before the text is replaced.
				if (((GridControlWidget)this.Owner).Grid.Cols[((GridControlWidget)this.Owner).Grid.Col].DataType == typeof(System.Boolean) && check is bool)
				{
					bool isCheck = (bool)check;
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
				// If any lookup throws, only the row number and whatever value text was gathered
				// so far are returned, without caption or header.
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
				// An empty current cell is returned as empty text.
				return Convert.ToString(((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col]);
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


		public override AccessibleRole Role
		{
			get
			{

				((GridControlWidget)this.Owner).Grid.AccessibleName = getAccessibleName();
				((GridControlWidget)this.Owner).Grid.AccessibleRole = AccessibleRole.Cell;
				// This goes to base.Value through the setter; the overridden getter still reads
				// the live cell on every call.
				this.Value = Convert.ToString(((GridControlWidget)this.Owner).Grid[((GridControlWidget)this.Owner).Grid.Row, ((GridControlWidget)this.Owner).Grid.Col]);
				
				return AccessibleRole.Cell;
			}

		}


	}
}
